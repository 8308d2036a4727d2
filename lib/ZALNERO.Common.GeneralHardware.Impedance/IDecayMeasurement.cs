/*
 * Holds the settings of a reflex decay test: probe tone, stimulus, an optional pressure setting
 * before measuring, an optional automatic level search, and drift, pressure and gain options.
 * Results come through NewMeasurement and NewReflexMeasurement, plus ReflexStart. Unlike the
 * latency and reflex interfaces, it has no pressure-level event, no on/off timing and no smoothing
 * index.
 */
namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The decay measurement of an instrument.
    /// </summary>
    public interface IDecayMeasurement : IMeasurement
    {
        double TympLevel { get; set; }

        bool ForcedStart { get; set; }

        bool AutomaticLevelSearch { get; set; }

        double StartSearchLevel { get; set; }

        double MaxSearchLevel { get; set; }

        double SearchWarningLevel { get; set; }

        double Level { get; set; }

        int Duration { get; set; }

        /// <summary>
        /// Get-only, so callers change MaxScale, DisplayPositive and ShowReflexValue on the
        /// returned object rather than replacing it.
        /// </summary>
        IReflexDisplay DisplayOptions { get; }

        event NewDecayMeasurementDelegate NewMeasurement;

        bool DriftCompensation { get; set; }

        event NewReflexMeasurementDelegate NewReflexMeasurement;

        bool AutoStart { get; set; }

        bool SetPressureBeforeMeasuring { get; set; }

        double TestPressure { get; set; }

        int TympFrequency { get; set; }

        ReflexStimulusType StimulusType { get; set; }

        int StimulusFrequency { get; set; }

        bool PressureCompensation { get; set; }

        OutputType OutputType { get; set; }

        bool AutomaticGainControl { get; set; }

        event ReflexStartDelegate ReflexStart;
    }
}
