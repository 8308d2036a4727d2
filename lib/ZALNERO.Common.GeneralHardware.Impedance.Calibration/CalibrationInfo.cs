namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The calibration of one signal and frequency.
    /// </summary>
    public class CalibrationInfo
    {
    }
}
