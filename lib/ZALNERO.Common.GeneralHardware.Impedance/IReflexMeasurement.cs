/*
 * Holds the settings of a multi-level reflex test whose levels come from StartLevel,
 * LevelIncrement and MaxLevel, with start and stop options, detection sensitivity, pressure, drift
 * and gain settings, smoothing and on/off timing. NewMeasurement, EndOfSubReflex,
 * ReflexPressureLevel and ReflexStart report the run.
 */
namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The reflex measurement of an instrument.
    /// </summary>
    public interface IReflexMeasurement : IMeasurement
    {
        ReflexType ReflexType { get; set; }

        bool ForcedStart { get; set; }

        double TympLevel { get; set; }

        double LevelIncrement { get; set; }

        double StartLevel { get; set; }

        double MaxLevel { get; set; }

        bool AutoStart { get; set; }

        bool AutoStop { get; set; }

        /// <summary>
        /// The enum has medium as an alias of Medium, so both names give the same value.
        /// </summary>
        AutoReflexSensitivity Sensitivity { get; set; }

        void EndInitialize();

        bool DriftCompensation { get; set; }

        event NewReflexMeasurementDelegate NewMeasurement;

        event EndOfSubReflexDelegate EndOfSubReflex;

        event ReflexPressureLevelDelegate ReflexPressureLevel;

        bool SetPressureBeforeMeasuring { get; set; }

        double TestPressure { get; set; }

        int TympFrequency { get; set; }

        bool UseIntegrationInReflexdetection { get; set; }

        bool PumpActiveBetweenreflexes { get; set; }

        ReflexStimulusType StimulusType { get; set; }

        int StimulusFrequency { get; set; }

        bool PressureCompensation { get; set; }

        /// <summary>
        /// Get-only IMultiReflexDisplay, which adds ReduceNumberOfGraphsPrinted to the plain reflex
        /// display options.
        /// </summary>
        IMultiReflexDisplay DisplayOptions { get; }

        OutputType OutputType { get; set; }

        bool AutomaticGainControl { get; set; }

        int SmoothingIndex { get; set; }

        int OnTime { get; set; }

        int OffTime { get; set; }

        event ReflexStartDelegate ReflexStart;

        bool Pulsed { get; }
    }
}
