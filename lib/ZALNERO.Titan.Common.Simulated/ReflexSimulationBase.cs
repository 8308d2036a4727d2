using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// The settings the simulated reflex tests share, and the reflex course they report: the
    /// reflexes of <see cref="SimulatedEar"/>, sampled every 10 ms at the test pressure.
    /// </summary>
    internal abstract class ReflexSimulationBase : MeasurementBase
    {
        /// <summary>The time between two reported samples (ms).</summary>
        protected const int SampleInterval = 10;

        /// <summary>
        /// Creates the test on the simulated instrument.
        /// </summary>
        protected ReflexSimulationBase(IHardware hardware)
            : base(hardware)
        {
            OnTime = 750;
            OffTime = 750;
            TympFrequency = 226;
            StimulusFrequency = 1000;
            StimulusType = ReflexStimulusType.Ipsilateral;
            OutputType = OutputType.Ipsi;
            TympLevel = 85;
        }

        /// <summary>Raised when a stimulus starts, with its level and the pressure.</summary>
        public event ReflexStartDelegate ReflexStart;

        /// <summary>Raised with the pressure the test runs at.</summary>
        public event ReflexPressureLevelDelegate ReflexPressureLevel;

        /// <summary>Gets or sets the probe tone level (dB SPL).</summary>
        public double TympLevel { get; set; }

        /// <summary>Gets or sets whether the test starts without waiting for a seal.</summary>
        public bool ForcedStart { get; set; }

        /// <summary>Gets or sets whether the test starts by itself.</summary>
        public bool AutoStart { get; set; }

        /// <summary>Gets or sets whether drift is compensated.</summary>
        public bool DriftCompensation { get; set; }

        /// <summary>Gets or sets whether the test pressure is set before measuring.</summary>
        public bool SetPressureBeforeMeasuring { get; set; }

        /// <summary>Gets or sets the test pressure (daPa); the tympanogram's peak when not set.</summary>
        public double TestPressure { get; set; } = SimulatedEar.PeakPressure;

        /// <summary>Gets or sets the probe tone frequency (Hz).</summary>
        public int TympFrequency { get; set; }

        /// <summary>Gets or sets whether the reflex is detected by its area.</summary>
        public bool UseIntegrationInReflexdetection { get; set; }

        /// <summary>Gets or sets whether the pump works between the reflexes.</summary>
        public bool PumpActiveBetweenreflexes { get; set; }

        /// <summary>Gets or sets the stimulus.</summary>
        public ReflexStimulusType StimulusType { get; set; }

        /// <summary>Gets or sets the stimulus frequency (Hz; 0 for noise).</summary>
        public int StimulusFrequency { get; set; }

        /// <summary>Gets or sets whether the pressure is compensated.</summary>
        public bool PressureCompensation { get; set; }

        /// <summary>Gets or sets the side of the stimulus.</summary>
        public OutputType OutputType { get; set; }

        /// <summary>Gets or sets whether the gain is controlled automatically.</summary>
        public bool AutomaticGainControl { get; set; }

        /// <summary>Gets or sets how strongly the curves are smoothed.</summary>
        public int SmoothingIndex { get; set; }

        /// <summary>
        /// Gets whether the stimulus is pulsed (the pulse variants of the stimuli).
        /// </summary>
        public bool Pulsed
        {
            get
            {
                switch (StimulusType)
                {
                    case ReflexStimulusType.DioticPulse:
                    case ReflexStimulusType.IpsilateralPulse:
                    case ReflexStimulusType.ContralateralPulse:
                    case ReflexStimulusType.NoisePulse:
                    case ReflexStimulusType.ToneTTE1000Pulse:
                    case ReflexStimulusType.TemporalGlideTTE1000Pulse:
                    case ReflexStimulusType.Chirp100Pulse:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Tells the pressure the test runs at.
        /// </summary>
        protected void SendPressure()
        {
            ReflexPressureLevel?.Invoke(TestPressure);
        }

        /// <summary>
        /// Tells that a stimulus starts.
        /// </summary>
        protected void SendReflexStart(double level)
        {
            ReflexStart?.Invoke(level, TestPressure);
        }

        /// <summary>
        /// Gets the steady reflex deflection (ml) of the simulated ear at a level.
        /// </summary>
        protected double Amplitude(double level)
        {
            int frequency = StimulusType == ReflexStimulusType.Noise || StimulusType == ReflexStimulusType.NoisePulse ? 0 : StimulusFrequency;
            return SimulatedEar.ReflexAmplitude(level, frequency);
        }

        /// <summary>
        /// Ends the test: not running any more, and the listeners are told.
        /// </summary>
        protected void EndTest()
        {
            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
        }
    }
}
