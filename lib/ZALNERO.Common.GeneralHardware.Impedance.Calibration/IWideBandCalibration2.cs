namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The wide band calibration2 of an instrument.
    /// </summary>
    public interface IWideBandCalibration2 : IMeasurement
    {
        double Temperature { get; set; }

        double Altitude { get; set; }

        void Continue();

        void Reset();
    }
}
