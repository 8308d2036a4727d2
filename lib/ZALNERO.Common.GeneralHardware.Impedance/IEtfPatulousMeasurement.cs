namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The etf patulous measurement of an instrument.
    /// </summary>
    public interface IEtfPatulousMeasurement : IMeasurement
    {
        int Duration { get; set; }

        event NewEtfPatulousMeasurementDelegate NewMeasurement;

        bool AutoStart { get; set; }

        event EtfPatulousMeasurementStartDelegate EtfPatulousMeasurementStart;
    }
}
