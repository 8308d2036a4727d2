using System;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Titan.Common.TitanHardware;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// The simulated ABRIS screening test, ten times faster than the instrument: each 100 ms is a
    /// second of test time. It reports the electrode impedances first, then every second the
    /// EEG and the detection of each tested ear (<see cref="SimulatedEar.AbrisDetection"/>), and
    /// ends without error when every ear passed at every intensity or the test time is over
    /// (180 s when none is set).
    /// </summary>
    internal class ABRISMeasurement : MeasurementBase, IABRISMeasurement
    {
        private const int BlockTime = 100;
        private const int DefaultDuration = 180;
        /// <summary>The instrument's EEG block: 20 ms of samples (the ABRIS module's sample length).</summary>
        private const int EegSamples = 324;

        /// <summary>
        /// The simulated EEG: a wave of this amplitude (µV) with a little noise, a regular EEG as
        /// the ABRIS module judges one.
        /// </summary>
        private const double EegAmplitude = 44.0;

        private const double EegNoise = 6.0;

        /// <summary>
        /// Creates the test on the simulated instrument.
        /// </summary>
        public ABRISMeasurement(IHardware hardware)
            : base(hardware)
        {
            IntensityHigh = 35;
        }

        public event ElectrodeImpedanceDelegate ElectrodeImpedance;

        public event DetectionDelegate Detection;

        public event EegDelegate Eeg;

        /// <summary>Gets the measurement id (the ABRIS module's records).</summary>
        public override int MeasurementId => 0x50000;

        /// <summary>Gets the interface the measurement is made for.</summary>
        public override Type GetInterfaceType => typeof(IABRISMeasurement);

        public int Stimulus { get; set; }

        public int IntensityHigh { get; set; }

        public int IntensityLow { get; set; }

        public bool Simultaneous { get; set; }

        public Ear EarSide { get; set; }

        public double RejectionLevel { get; set; }

        public int TestDuration { get; set; }

        /// <summary>
        /// Returns true: the simulation has every feature.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// Runs the test until every ear passed or the test time is over.
        /// </summary>
        protected override void DoMeasurement()
        {
            Ear[] ears = Simultaneous ? new[] { Ear.Left, Ear.Right } : new[] { EarSide };
            int duration = TestDuration > 0 ? TestDuration : DefaultDuration;
            var random = new Random(IntensityHigh * 7 + IntensityLow);
            ElectrodeImpedance?.Invoke(3.2, 2.1, 3.8);
            for (int second = 1; second <= duration; second++)
            {
                if (!WaitForNextMeasurement(BlockTime))
                {
                    break;
                }

                ResetStartTime();
                double high = SimulatedEar.AbrisDetection(second, IntensityHigh);
                double low = IntensityLow > 0 ? SimulatedEar.AbrisDetection(second, IntensityLow) : -1;
                int noise = SimulatedEar.AbrisNoise(second);
                foreach (Ear ear in ears)
                {
                    var samples = new double[EegSamples];
                    for (int i = 0; i < samples.Length; i++)
                    {
                        samples[i] = EegAmplitude * Math.Sin(2 * Math.PI * (0.3 * second + 3.0 * i / samples.Length)) + EegNoise * (2 * random.NextDouble() - 1);
                    }

                    Eeg?.Invoke(ear, samples, false);
                    Detection?.Invoke(ear, second, high, low, noise);
                }

                if (high >= 100 && (IntensityLow <= 0 || low >= 100))
                {
                    break;
                }
            }

            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
        }
    }
}
