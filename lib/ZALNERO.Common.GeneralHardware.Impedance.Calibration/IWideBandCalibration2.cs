namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The wide band calibration2 of an instrument.
    /// </summary>
    public interface IWideBandCalibration2 : IMeasurement
    {

        void Continue();

        void Reset();
    }
}
