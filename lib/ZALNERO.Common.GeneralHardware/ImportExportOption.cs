namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// What calibration data an import or export covers.
    /// </summary>
    public enum ImportExportOption
    {
    }
}
