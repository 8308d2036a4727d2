/*
 * Holds the settings of a swept probe tone test at one pressure over a frequency range, with a
 * sweep type and linear and octave resolutions, and events for each measurement and the
 * SweptProbeToneResult.
 */
namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The swept probe tone measurement of an instrument.
    /// </summary>
    public interface ISweptProbeToneMeasurement : IMeasurement
    {
        double Pressure { get; set; }

        int StartFrequency { get; set; }

        int StopFrequency { get; set; }

        ZALNERO.Common.GeneralHardware.Impedance.SweepType SweepType { get; set; }

        int LinearResolution { get; set; }

        int OctaveResolution { get; set; }

        event ZALNERO.Common.GeneralHardware.Impedance.NewSweptProbeToneMeasurementDelegate NewMeasurement;

        event ZALNERO.Common.GeneralHardware.Impedance.SweptProbeToneResultDelegate SweptProbeToneResult;
    }
}
