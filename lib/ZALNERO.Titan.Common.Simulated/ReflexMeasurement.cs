using System;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Common.TitanHardware.Impedance;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated acoustic reflex growth test: one stimulus per level from the start level to the
    /// highest level, each reported as its reflex course (every 10 ms of the on and off time) and
    /// judged at its end; with AutoStop the test ends at the first reflex found.
    /// </summary>
    internal class ReflexMeasurement : ReflexSimulationBase, IReflexMeasurement
    {
        /// <summary>
        /// Creates the test on the simulated instrument.
        /// </summary>
        public ReflexMeasurement(IHardware hardware)
            : base(hardware)
        {
            DisplayOptions = new ReflexDisplay();
            ReflexType = ReflexType.ART;
            StartLevel = 70;
            MaxLevel = 100;
            LevelIncrement = 5;
            Sensitivity = AutoReflexSensitivity.Medium;
        }

        /// <summary>Raised with each sample: time (ms), deflection (ml), level and pressure.</summary>
        public event NewReflexMeasurementDelegate NewMeasurement;

        /// <summary>Raised at the end of each stimulus: whether a reflex was found, its mean and the noise.</summary>
        public event EndOfSubReflexDelegate EndOfSubReflex;

        /// <summary>Gets or sets the kind of reflex test.</summary>
        public ReflexType ReflexType { get; set; }

        /// <summary>Gets or sets the level step (dB).</summary>
        public double LevelIncrement { get; set; }

        /// <summary>Gets or sets the first level (dB).</summary>
        public double StartLevel { get; set; }

        /// <summary>Gets or sets the highest level (dB).</summary>
        public double MaxLevel { get; set; }

        /// <summary>Gets or sets whether the test ends at the first reflex found.</summary>
        public bool AutoStop { get; set; }

        /// <summary>Gets or sets how small a deflection still counts as a reflex.</summary>
        public AutoReflexSensitivity Sensitivity { get; set; }

        /// <summary>Gets how the reflex graphs are shown.</summary>
        public IMultiReflexDisplay DisplayOptions { get; }

        /// <summary>Gets the measurement id (reflex growth).</summary>
        public override int MeasurementId => 0x20002;

        /// <summary>Gets the interface the measurement is made for.</summary>
        public override Type GetInterfaceType => typeof(IReflexMeasurement);

        /// <summary>
        /// Sets the on and off times for the stimulus: 1500 ms each when pulsed, 750 ms otherwise.
        /// </summary>
        public void EndInitialize()
        {
            OnTime = OffTime = Pulsed ? 1500 : 750;
        }

        /// <summary>
        /// Returns true: the simulation has every feature.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// Runs the stimuli one level after the other.
        /// </summary>
        protected override void DoMeasurement()
        {
            SendPressure();
            double limit = DetectionLimit();
            int elapsed = 0;
            double step = LevelIncrement > 0 ? LevelIncrement : 5;
            for (double level = StartLevel; level <= MaxLevel; level += step)
            {
                SendReflexStart(level);
                double amplitude = Amplitude(level);
                double sum = 0;
                int count = 0;
                for (int time = 0; time <= OnTime + OffTime; time += SampleInterval)
                {
                    if (!WaitForNextMeasurement(elapsed + time))
                    {
                        EndTest();
                        return;
                    }

                    double deflection = SimulatedEar.ReflexCourse(amplitude, time, OnTime);
                    if (time <= OnTime)
                    {
                        sum += deflection;
                        count++;
                    }

                    NewMeasurement?.Invoke(time, deflection, level, TestPressure);
                }

                elapsed += OnTime + OffTime + SampleInterval;
                double mean = count > 0 ? sum / count : 0;
                bool detected = amplitude >= limit;
                EndOfSubReflex?.Invoke(detected, mean, 0.001);
                if (detected && AutoStop)
                {
                    break;
                }
            }

            EndTest();
        }

        /// <summary>
        /// Gets the smallest deflection (ml) that counts as a reflex at the sensitivity.
        /// </summary>
        private double DetectionLimit()
        {
            switch (Sensitivity)
            {
                case AutoReflexSensitivity.HighlySensitive:
                case AutoReflexSensitivity.VERY_SENSITIVE:
                    return 0.01;
                default:
                    return 0.02;
            }
        }
    }
}
