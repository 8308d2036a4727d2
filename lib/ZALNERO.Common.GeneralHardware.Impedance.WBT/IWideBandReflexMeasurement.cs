/*
 * Holds the settings of a wideband reflex test, run as Static or Expansion, and the events that
 * report it: absorbance and reflex spectra, signal strength per stimulus level, the start of a
 * reflex and the end of each sub-reflex.
 */
namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The wide band reflex measurement of an instrument.
    /// </summary>
    public interface IWideBandReflexMeasurement : IMeasurement
    {
        ReflexType ReflexType { get; set; }

        SignalType SignalType { get; set; }

        /// <summary>
        /// StartMode and StopMode share the Manual/Automatic enum, so each is set on its own.
        /// </summary>
        StartStopMode StartMode { get; set; }

        StartStopMode StopMode { get; set; }

        OutputType Output { get; set; }

        int StimulusFrequency { get; set; }

        int StartLevel { get; set; }

        int LevelStep { get; set; }

        double Pressure { get; set; }

        event NewWideBandReflexMeasurement NewMeasurement;

        event NewWideBandRefelxSignal NewMeasuredSignal;

        event ReflexStartDelegate NewReflexStart;

        event EndOfSubReflexDelegate EndOfSubReflex;

        int MaxLevel { get; set; }

        Age ClientAge { get; set; }

        bool AutoStart { get; set; }
    }
}
