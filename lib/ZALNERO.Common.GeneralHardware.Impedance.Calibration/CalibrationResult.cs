namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The outcome of a calibration.
    /// </summary>
    public enum CalibrationResult
    {
    }
}
