namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Why calibration data could not be loaded.
    /// </summary>
    public enum CalibrationLoadFailed
    {
    }
}
