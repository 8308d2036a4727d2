namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The pressure calibration of an instrument.
    /// </summary>
    public interface IPressureCalibration : IMeasurement
    {

    }
}
