/*
 * Holds the settings of a reflex latency test, sharing most members with IReflexMeasurement and
 * IDecayMeasurement: probe tone, stimulus, optional level search, pressure setting before
 * measuring, drift and pressure compensation, gain control, smoothing and on/off timing. Results
 * come through NewMeasurement, NewReflexMeasurement, ReflexPressureLevel and ReflexStart.
 */
namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The latency measurement of an instrument.
    /// </summary>
    public interface ILatencyMeasurement : IMeasurement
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
        /// Plain IReflexDisplay, where IReflexMeasurement has IMultiReflexDisplay.
        /// </summary>
        IReflexDisplay DisplayOptions { get; }

        event NewLatencyMeasurementDelegate NewMeasurement;

        bool DriftCompensation { get; set; }

        event NewReflexMeasurementDelegate NewReflexMeasurement;

        event ReflexPressureLevelDelegate ReflexPressureLevel;

        bool AutoStart { get; set; }

        bool SetPressureBeforeMeasuring { get; set; }

        double TestPressure { get; set; }

        int TympFrequency { get; set; }

        bool UseIntegrationInReflexdetection { get; set; }

        bool PumpActiveBetweenreflexes { get; set; }

        ReflexStimulusType StimulusType { get; set; }

        int StimulusFrequency { get; set; }

        bool PressureCompensation { get; set; }

        OutputType OutputType { get; set; }

        bool AutomaticGainControl { get; set; }

        int SmoothingIndex { get; set; }

        /// <summary>
        /// Pulsed below is get-only, so callers read it rather than set it alongside OnTime and
        /// OffTime.
        /// </summary>
        int OnTime { get; set; }

        int OffTime { get; set; }

        event ReflexStartDelegate ReflexStart;

        bool Pulsed { get; }
    }
}
