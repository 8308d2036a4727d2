namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The calibration of one signal and frequency.
    /// </summary>
    public class CalibrationInfo
    {
    }
}
