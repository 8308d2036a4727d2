namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The limits a calibrated probe must keep (norms of the calibration).
    /// </summary>
    public interface ICalibrationNorms
    {
    }
}
