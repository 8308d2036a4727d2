using System;
using System.Collections.Generic;
using System.Threading;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.Titan.Common.Simulated;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.DPOAE
{
    /// <summary>
    /// The simulated instrument's DPOAE test, shared by the DP-gram and the DP-I/O. It runs the
    /// points the module added, in order (reversed when <see cref="RunDescending"/> is set): a
    /// level adjustment first (skipped on a forced start), then averaging blocks of 100 ms per
    /// point. Each block reports the point's spectrum and levels through <see cref="DataReady"/>,
    /// with the DP level and residual noise of the <see cref="SimulatedEar"/>. A point passes when
    /// its DP is at least its signal-to-noise ratio above the noise, not below its minimum level
    /// and the residual noise has reached its limit; it ends there, or after
    /// <see cref="MaxBlocksPerPoint"/> blocks (or its time limit), or when skipped. The test
    /// passes when enough points passed (all mandatory ones, and at least
    /// <see cref="MinNumberOfPassedTestPoints"/>, or all when that is 0), and ends with
    /// <see cref="EndTest"/> giving the status bits Complete and ResultPass or ResultRefer
    /// (Abort when stopped). With <see cref="SimulationPass"/> false the ear has no emissions,
    /// so the points refer.
    /// </summary>
    internal abstract class DpSimulationBase : ZALNERO.Titan.Common.Simulated.MeasurementBase, IDpGeneralMeasurement
    {
        /// <summary>The most averaging blocks a point gets when it has no time limit.</summary>
        public const int MaxBlocksPerPoint = 16;

        /// <summary>The time an averaging block takes (ms).</summary>
        protected const int BlockTime = 100;

        /// <summary>The width of a spectrum bin (Hz), as the instrument's FFT has it.</summary>
        protected const double BinWidth = 5.383299827575684;

        /// <summary>The number of spectrum bins reported (half the FFT length).</summary>
        protected const int SpectrumLength = 2048;

        private readonly ManualResetEvent notPaused = new ManualResetEvent(true);
        private volatile bool skipPoint;

        /// <summary>Creates the test on the simulated instrument.</summary>
        protected DpSimulationBase(IHardware hardware)
            : base(hardware)
        {
            F2F1Ratio = 1.22;
            L1 = 65;
            L1L2Relation = 10;
            F2 = 2000;
            SimulationPass = true;
        }

        /// <summary>The points of the test, in the order they were added.</summary>
        protected List<SimulatedPoint> Points { get; } = new List<SimulatedPoint>();

        public bool AutoStart { get; set; }

        public bool ForcedStart { get; set; }

        public bool EnablePassRefer { get; set; }

        public bool Calibrating { get; private set; }

        public bool AutomaticGainControl { get; set; }

        public double F2F1Ratio { get; set; }

        public bool HasRun { get; private set; }

        public int F2 { get; set; }

        public int L1 { get; set; }

        public int MinimumLevel { protected get; set; }

        public int MinNumberOfPassedTestPoints { protected get; set; }

        public int L1L2Relation { get; set; }

        public int RejectionLevel { get; set; }

        public int MaxTestPointTime { protected get; set; }

        public int MaxTestTime { protected get; set; }

        public double TargetPressure { get; set; }

        public bool RejectionLevelOff { protected get; set; }

        public float ReliabilityToHardware { get; set; }

        public bool RunDescending { protected get; set; }

        public bool RunInLoops { protected get; set; }

        public StabilityStopCriteria StabilityStopCriteria { protected get; set; }

        public StopCondition StopCondition { protected get; set; }

        public int Tolerance { protected get; set; }

        public bool UsePeakPressure { get; set; }

        public bool UseSimpleView { get; set; }

        public bool UseDualView { get; set; }

        public bool SaveRawDataToFile { get; set; }

        /// <summary>Gets or sets whether the simulated ear has emissions (true: points pass).</summary>
        public bool SimulationPass { get; set; }

        public bool DisableMicrophoneCompensation { get; set; }

        public event ProbeStatusChangedDelegate ProbeStatusChanged;

        public event NoiseLevelDelegate NoiseLevelChanged;

        public event BeginLevelAdjustmentDelegate BeginLevelAdjustment;

        public event BeginMeasurementDelegate BeginMeasurement;

        public event DataReadyDelegate DataReady;

        public event EndLevelAdjustmentDelegate EndLevelAdjustment;

        public event OnEndTestDelegate EndTest;

        public event LevelExceededDelegate LevelExceeded;

        public event UpdateTimeDelegate UpdateTime;

        /// <summary>Reports every feature as supported.</summary>
        public override bool GetFeatureSupported(string name) => true;

        public void ClearMeasurement()
        {
        }

        /// <summary>Ends the current point and goes on with the next.</summary>
        public void GotoNextMeasurepoint() => skipPoint = true;

        public void ResetLevelExceeded()
        {
        }

        public void ShutDownMeasurement()
        {
        }

        /// <summary>Removes the limit on the total test time.</summary>
        public void DisengageTimer() => MaxTestTime = 0;

        /// <summary>Resumes a paused test.</summary>
        public void ContinueMeasurement() => notPaused.Set();

        /// <summary>Removes all points.</summary>
        public void DeleteMeasurePoints() => Points.Clear();

        /// <summary>Pauses the test after the current block.</summary>
        public void PauseMeasurement() => notPaused.Reset();

        /// <summary>Ends the current point without a result and goes on with the next.</summary>
        public void SkipPoint() => skipPoint = true;

        /// <summary>Stops the test; a paused test is released first so that it can end.</summary>
        public override void Stop()
        {
            quitHandle.Set();
            notPaused.Set();
            base.Stop();
        }

        /// <summary>The stimulus of a point: F2 (Hz) and L1 (dB SPL).</summary>
        protected abstract void GetStimulus(SimulatedPoint point, out double f2, out double l1);

        /// <inheritdoc />
        protected override void DoMeasurement()
        {
            var order = new List<SimulatedPoint>(Points);
            if (RunDescending)
            {
                order.Reverse();
            }

            bool stopped = false;
            if (!ForcedStart)
            {
                Calibrating = true;
                BeginLevelAdjustment?.Invoke();
                stopped = !Wait(3 * BlockTime);
                Calibrating = false;
                EndLevelAdjustment?.Invoke(!stopped);
            }

            if (!stopped)
            {
                BeginMeasurement?.Invoke(0);
            }

            DateTime testStart = DateTime.Now;
            int passed = 0;
            bool mandatoryFailed = false;
            for (int index = 0; index < order.Count && !stopped; index++)
            {
                SimulatedPoint point = order[index];
                GetStimulus(point, out double f2, out double l1);
                double l2 = l1 - L1L2Relation;
                double f1 = f2 / (F2F1Ratio > 1 ? F2F1Ratio : 1.22);
                double dpFrequency = 2 * f1 - f2;
                double dpLevel = SimulationPass ? SimulatedEar.DpLevel(f2, l1, l2) : -20.0;
                int snr = point.SignalNoiseRelation > 0 ? point.SignalNoiseRelation : 6;
                int maxBlocks = MaxTestPointTime > 0 ? Math.Max(1, MaxTestPointTime * 1000 / BlockTime) : MaxBlocksPerPoint;
                maxBlocks = Math.Min(maxBlocks, MaxBlocksPerPoint);
                bool pointPassed = false;
                skipPoint = false;
                for (int block = 1; ; block++)
                {
                    if (!Wait(BlockTime))
                    {
                        stopped = true;
                        break;
                    }

                    double noise = SimulatedEar.DpNoise(f2, block);
                    bool residualReached = point.ResidualNoise == 0 || noise <= point.ResidualNoise;
                    bool levelReached = dpLevel >= point.MinimumLevel;
                    bool dpFound = dpLevel - noise >= snr && levelReached;
                    pointPassed = dpFound && residualReached;
                    bool testTimeUp = MaxTestTime > 0 && (DateTime.Now - testStart).TotalSeconds >= MaxTestTime;
                    bool timeElapsed = !pointPassed && (block >= maxBlocks || testTimeUp);
                    bool pointDone = pointPassed || timeElapsed || skipPoint;
                    DPCriteria failed = DPCriteria.None;
                    if (pointDone && !pointPassed)
                    {
                        if (dpLevel - noise < snr)
                        {
                            failed |= DPCriteria.Snr;
                        }

                        if (!residualReached)
                        {
                            failed |= DPCriteria.Rnl;
                        }

                        if (!levelReached)
                        {
                            failed |= DPCriteria.Nl;
                        }
                    }

                    NoiseLevelChanged?.Invoke((int)Math.Round(noise), (int)Math.Round(l1), (int)Math.Round(l2));
                    UpdateTime?.Invoke((int)(DateTime.Now - testStart).TotalSeconds);
                    double[] x = new double[SpectrumLength];
                    double[] y = Spectrum(x, f1, f2, l1, l2, dpFrequency, dpLevel, noise, block);
                    double progress = 100.0 * (index + (pointDone ? 1 : Math.Min(1.0, (double)block / maxBlocks))) / order.Count;
                    double reliability = Math.Max(0, Math.Min(100, 50 + 10 * (dpLevel - noise - snr)));
                    DataReady?.Invoke(x, y, noise, dpFrequency, dpLevel, l1, l2, f1, f2, dpFound, residualReached, pointPassed, timeElapsed,
                        (int)Math.Round(dpLevel - noise), point.Guid, 0, block, false, noise, false, progress, failed,
                        (int)TargetPressure, (int)TargetPressure, reliability);
                    if (pointDone)
                    {
                        break;
                    }
                }

                if (stopped)
                {
                    break;
                }

                if (pointPassed)
                {
                    passed++;
                }
                else if (point.Mandatory)
                {
                    mandatoryFailed = true;
                }

                if (MaxTestTime > 0 && (DateTime.Now - testStart).TotalSeconds >= MaxTestTime)
                {
                    break;
                }
            }

            int needed = MinNumberOfPassedTestPoints > 0 ? Math.Min(MinNumberOfPassedTestPoints, order.Count) : order.Count;
            TestStatusType status = stopped
                ? TestStatusType.Abort
                : TestStatusType.Complete | (passed >= needed && !mandatoryFailed && order.Count > 0 ? TestStatusType.ResultPass : TestStatusType.ResultRefer);
            lock (this)
            {
                running = false;
            }

            HasRun = true;
            EndTest?.Invoke((int)status, 1, ForcedStart);
            MeasurementEnded();
        }

        /// <summary>
        /// Waits for a block, holding while paused; false when the test was stopped.
        /// </summary>
        private bool Wait(int milliseconds)
        {
            while (!notPaused.WaitOne(10, false))
            {
                if (quitHandle.WaitOne(0, false))
                {
                    return false;
                }
            }

            bool go = WaitForNextMeasurement(milliseconds);
            ResetStartTime();
            return go;
        }

        /// <summary>
        /// Builds the spectrum of a block (dB SPL per bin): the noise floor with a fixed ripple,
        /// the two stimuli at their levels and the DP at its level.
        /// </summary>
        private static double[] Spectrum(double[] x, double f1, double f2, double l1, double l2, double dpFrequency, double dpLevel, double noise, int block)
        {
            var y = new double[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = i * BinWidth;
                y[i] = noise + 3.0 * Math.Sin(i * 0.7 + block);
            }

            SetPeak(y, f1, l1);
            SetPeak(y, f2, l2);
            SetPeak(y, dpFrequency, Math.Max(dpLevel, y[Bin(dpFrequency, y.Length)]));
            return y;
        }

        private static void SetPeak(double[] y, double frequency, double level)
        {
            y[Bin(frequency, y.Length)] = level;
        }

        private static int Bin(double frequency, int length) => Math.Max(0, Math.Min(length - 1, (int)Math.Round(frequency / BinWidth)));

        /// <summary>A point of the test as the simulation keeps it.</summary>
        protected class SimulatedPoint
        {
            /// <summary>Gets or sets the F2 frequency (Hz) of a DP-gram point.</summary>
            public int F2 { get; set; }

            /// <summary>Gets or sets the L1 level (dB SPL) of a DP-I/O point.</summary>
            public int L1 { get; set; }

            /// <summary>Gets or sets the id results are reported under.</summary>
            public string Guid { get; set; }

            /// <summary>Gets or sets whether the point must pass.</summary>
            public bool Mandatory { get; set; }

            /// <summary>Gets or sets the lowest DP level (dB SPL).</summary>
            public int MinimumLevel { get; set; } = -10;

            /// <summary>Gets or sets the residual noise to reach (dB SPL); 0 for none.</summary>
            public int ResidualNoise { get; set; }

            /// <summary>Gets or sets the signal-to-noise ratio to reach (dB); 0 for 6 dB.</summary>
            public int SignalNoiseRelation { get; set; }
        }
    }
}
