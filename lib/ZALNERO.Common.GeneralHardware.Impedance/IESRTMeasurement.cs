namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The e s r t measurement of an instrument.
    /// </summary>
    public interface IESRTMeasurement : IMeasurement
    {
        event NewESTRMeasurementDelegate NewMeasurement;

        event ESTRMeasurementStartDelegate ESTRMeasurementStart;

        event ESRTMeasurementStopDelegate ESRTMeasurementStop;

        int ProbeFrequency { get; set; }

        int StartPressure { get; set; }

        int SmoothinIndex { get; set; }
    }
}
