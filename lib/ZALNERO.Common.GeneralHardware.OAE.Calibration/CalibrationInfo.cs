namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The calibration of one signal and frequency.
    /// </summary>
    public class CalibrationInfo
    {
    }
}
