namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// What went wrong when calibration data was saved.
    /// </summary>
    public enum ErrorCodeSave
    {
    }
}
