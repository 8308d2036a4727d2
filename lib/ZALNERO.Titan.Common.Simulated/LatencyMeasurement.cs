using System;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Common.TitanHardware.Impedance;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated reflex latency test: one stimulus at the level (or, with the level search, at the
    /// first level from the start search level that gives a reflex), reported as its reflex course
    /// for the duration, then the latency: the time the deflection takes to reach half its size.
    /// </summary>
    internal class LatencyMeasurement : ReflexSimulationBase, ILatencyMeasurement
    {
        /// <summary>
        /// Creates the test on the simulated instrument.
        /// </summary>
        public LatencyMeasurement(IHardware hardware)
            : base(hardware)
        {
            DisplayOptions = new ReflexDisplay();
            Level = 90;
            StartSearchLevel = 80;
            MaxSearchLevel = 100;
            SearchWarningLevel = 100;
            Duration = 1000;
        }

        /// <summary>Raised with the latency (ms) at the end.</summary>
        public event NewLatencyMeasurementDelegate NewMeasurement;

        /// <summary>Raised with each sample: time (ms), deflection (ml), level and pressure.</summary>
        public event NewReflexMeasurementDelegate NewReflexMeasurement;

        /// <summary>Gets or sets whether the level is searched.</summary>
        public bool AutomaticLevelSearch { get; set; }

        /// <summary>Gets or sets the first level of the search (dB).</summary>
        public double StartSearchLevel { get; set; }

        /// <summary>Gets or sets the highest level of the search (dB).</summary>
        public double MaxSearchLevel { get; set; }

        /// <summary>Gets or sets the level above which the search warns (dB).</summary>
        public double SearchWarningLevel { get; set; }

        /// <summary>Gets or sets the stimulus level (dB).</summary>
        public double Level { get; set; }

        /// <summary>Gets or sets the time the reflex is recorded for (ms).</summary>
        public int Duration { get; set; }

        /// <summary>Gets how the reflex graph is shown.</summary>
        public IReflexDisplay DisplayOptions { get; }

        /// <summary>Gets the measurement id (reflex latency).</summary>
        public override int MeasurementId => 0x20004;

        /// <summary>Gets the interface the measurement is made for.</summary>
        public override Type GetInterfaceType => typeof(ILatencyMeasurement);

        /// <summary>
        /// Returns true: the simulation has every feature.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// Records the reflex and reports its latency.
        /// </summary>
        protected override void DoMeasurement()
        {
            SendPressure();
            double level = Level;
            if (AutomaticLevelSearch)
            {
                level = StartSearchLevel;
                while (level < MaxSearchLevel && Amplitude(level) <= 0)
                {
                    level += 5;
                }
            }

            SendReflexStart(level);
            double amplitude = Amplitude(level);
            double latency = -1;
            for (int time = 0; time <= Duration; time += SampleInterval)
            {
                if (!WaitForNextMeasurement(time))
                {
                    EndTest();
                    return;
                }

                double deflection = SimulatedEar.ReflexCourse(amplitude, time, Duration);
                if (latency < 0 && amplitude > 0 && deflection >= amplitude / 2)
                {
                    latency = time;
                }

                NewReflexMeasurement?.Invoke(time, deflection, level, TestPressure);
            }

            NewMeasurement?.Invoke(latency);
            EndTest();
        }
    }
}
