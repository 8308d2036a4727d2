using System;
using System.Threading;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.TEOAE;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.TEOAE
{
    /// <summary>
    /// The simulated instrument's TEOAE test. It runs for the test's duration (seconds, or sweeps
    /// at 50 per second when <see cref="DurationAsSeconds"/> is false; 2 s when no duration is
    /// set), holding while paused, and then ends. The TEOAE interface carries no data events, so
    /// the simulation reports only its run and end (<see cref="IMeasurement.EndMeasurement"/>).
    /// </summary>
    internal class TeoaeMeasurement : ZALNERO.Titan.Common.Simulated.MeasurementBase, ITEOAEMeasurement
    {
        private const int SweepsPerSecond = 50;
        private const int DefaultDurationMs = 2000;
        private readonly ManualResetEvent notPaused = new ManualResetEvent(true);
        private volatile bool timerDisabled;

        /// <summary>Creates the test on the simulated instrument.</summary>
        public TeoaeMeasurement(IHardware hardware)
            : base(hardware)
        {
        }

        /// <inheritdoc />
        public override int MeasurementId => 0x00080001;

        /// <inheritdoc />
        public override Type GetInterfaceType => typeof(ITEOAEMeasurement);

        public StimulusType StimulusType { get; set; }

        public int StimulusTolerance { get; set; }

        public int WaveReproducability { get; set; }

        public double WaveReproducabilityStart { get; set; }

        public double WaveReproducabilityEnd { get; set; }

        public int TestDuration { get; set; }

        public bool DurationAsSeconds { get; set; }

        public int StimulusLevel { get; set; }

        public int Pressure { get; set; }

        public int MinSweepCount { get; set; }

        public int MinTotalOAE { get; set; }

        public int MinOAE { get; set; }

        public Ear EarSide { get; set; }

        public int MaxNoiseLevel { get; set; }

        public bool ForcedStart { get; set; }

        /// <summary>Returns false: the simulation has no optional features.</summary>
        public override bool GetFeatureSupported(string name) => false;

        /// <summary>Pauses a running test; <see cref="Activate"/> resumes it.</summary>
        public void Pause() => notPaused.Reset();

        /// <summary>Resumes a paused test.</summary>
        public void Activate() => notPaused.Set();

        /// <summary>Leaves the test mode; nothing to do in the simulation.</summary>
        public void DeActivate()
        {
        }

        /// <summary>Stops a running test.</summary>
        public void Disconnect()
        {
            if (Running)
            {
                Stop();
            }
        }

        /// <summary>Removes the time limit: the test then runs until stopped.</summary>
        public void DisableTimer() => timerDisabled = true;

        /// <summary>Stops the test; a paused test is released first so that it can end.</summary>
        public override void Stop()
        {
            quitHandle.Set();
            notPaused.Set();
            base.Stop();
        }

        /// <inheritdoc />
        protected override void DoMeasurement()
        {
            int duration = TestDuration <= 0
                ? DefaultDurationMs
                : DurationAsSeconds ? TestDuration * 1000 : TestDuration * 1000 / SweepsPerSecond;
            int elapsed = 0;
            while ((timerDisabled && !syncMode) || elapsed < duration)
            {
                while (!notPaused.WaitOne(10, false))
                {
                    if (quitHandle.WaitOne(0, false))
                    {
                        break;
                    }
                }

                if (!WaitForNextMeasurement(100))
                {
                    break;
                }

                ResetStartTime();
                elapsed += 100;
            }

            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
        }
    }
}
