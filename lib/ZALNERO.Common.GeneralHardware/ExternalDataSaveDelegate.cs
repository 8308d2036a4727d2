namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Tells that calibration data was saved from outside.
    /// </summary>
    public delegate void ExternalDataSaveDelegate();
}
