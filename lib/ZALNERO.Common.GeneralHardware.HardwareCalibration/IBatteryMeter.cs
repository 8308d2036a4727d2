namespace ZALNERO.Common.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// The battery meter of an instrument.
    /// </summary>
    public interface IBatteryMeter
    {

    }
}
