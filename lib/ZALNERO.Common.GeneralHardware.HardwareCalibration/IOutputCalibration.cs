namespace ZALNERO.Common.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// The output calibration of an instrument.
    /// </summary>
    public interface IOutputCalibration : IMeasurement
    {
        int Level { get; set; }

        short Offset { get; set; }

        float Gain { get; set; }
    }
}
