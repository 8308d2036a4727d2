/*
 * Stands in for a connected OAE instrument whose DP-gram results are computed on the spot from a
 * function of F2, not recorded. CreateMeasurement makes a fresh DpGram tied to this instrument,
 * and that DpGram reads DpLevelAtF2 and Holds from it when Start is called. GetInterface hands out
 * a single probe monitor, shoulder box and ear setter per instrument, so handlers the module
 * attaches are the ones that PushShoulderBox and the monitor's Start raise. Events that the fake
 * never raises accept handlers and drop them. The identity properties are constants, and Connect
 * always succeeds.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.OAE;

namespace Tests.DPOAE
{
    /// <summary>
    /// Test double of a connected OAE instrument: it makes DP-gram measurements that measure each
    /// queued point with the DP level the test gives for its F2 over a fixed noise floor, report the
    /// DP found when the point's SNR and minimum level are met, and end with the completed status.
    /// Its probe monitor reports the probe connected when started.
    /// </summary>
    public class FakeDpInstrument : IGeneralHardware
    {
        /// <summary>
        /// The level of every spectrum bin away from the DP frequency, and the noise reported with
        /// each point. A point's SNR is its DP level minus this value, so a level of 6 gives 14 dB.
        /// </summary>
        public const double NoiseFloor = -8;

        /// <summary>
        /// One object per interface for each instrument. GetInterface returns these same objects on
        /// every call, so subscriptions made through one call persist.
        /// </summary>
        private readonly SetTestEar setTestEar = new SetTestEar();
        private readonly ProbeMonitor probeMonitor = new ProbeMonitor();
        private readonly ShoulderBox shoulderBox = new ShoulderBox();

        public FakeDpInstrument(Func<int, double> dpLevelAtF2)
        {
            DpLevelAtF2 = dpLevelAtF2;
        }

        /// <summary>
        /// Called in Start with each queued point's F2 to give that point's DP level. The same
        /// value fills the DP bins of that point's spectrum.
        /// </summary>
        public Func<int, double> DpLevelAtF2 { get; }

        /// <summary>A started DP-gram keeps measuring until it is stopped.</summary>
        public bool Holds { get; set; }

        /// <summary>The shoulder box button sends its code (2: released).</summary>
        public void PushShoulderBox(int code)
        {
            // Raises ShoulderBoxButtonPushed synchronously on the caller's thread, to whatever
            // subscribed through GetInterface. With no subscriber, nothing happens.
            shoulderBox.Push(code);
        }

        public bool Connected => true;

        public long Serial => 1;

        public ConnectionType ConnectionType => ConnectionType.USB;

        public string ProductName => "Fake";

        public int ProductId => 1;

        /// <summary>
        /// Null at all times, whether or not a DP-gram is running.
        /// </summary>
        public IMeasurement RunningMeasurement => null;

        /// <summary>
        /// Added handlers are discarded, so the connection is never reported lost.
        /// </summary>
        public event ConnectionLostDelegate ConnectionLost { add { } remove { } }

        public bool Connect(long serialNumber) => true;

        public void Disconnect()
        {
        }

        public T CreateMeasurement<T>()
        {
            // Only IDpGramMeasurement is supported. Each call makes a new DpGram with its own
            // empty point list. Any other T gives default, which is null for interfaces.
            return typeof(T) == typeof(IDpGramMeasurement) ? (T)(object)new DpGram(this) : default(T);
        }

        public T GetInterface<T>()
        {
            if (typeof(T) == typeof(IProbeStatusMonitor))
            {
                return (T)(object)probeMonitor;
            }

            if (typeof(T) == typeof(IShoulderBoxButton))
            {
                return (T)(object)shoulderBox;
            }

            // Any interface other than these three gives default(T).
            return typeof(T) == typeof(ISetTestEar) ? (T)(object)setTestEar : default(T);
        }

        private class SetTestEar : ISetTestEar
        {
            /// <summary>
            /// The ear is accepted and ignored. The fake's spectra do not depend on it.
            /// </summary>
            public void SetTestEarSide(Ear ear)
            {
            }
        }

        private class ShoulderBox : IShoulderBoxButton
        {
            public event ShoulderBoxButtonPushedDeletage ShoulderBoxButtonPushed;

            public void Push(int code)
            {
                ShoulderBoxButtonPushed?.Invoke(code);
            }
        }

        private class ProbeMonitor : IProbeStatusMonitor
        {
            public event ProbeDataReadyDelegate ProbeDataReady { add { } remove { } }

            public event ProbeStatusDelegate ProbeStatusEvent;

            public event ShoulderBoxStatusDelegate ShoulderBoxStatusEvent { add { } remove { } }

            public bool IsRunning { get; private set; }

            public ProbeStatusType Type { get; set; }

            public ShoulderBoxStatus ShoulderBoxStatus => default(ShoulderBoxStatus);

            public int Frequency { get; set; }

            public double Level { get; set; }

            /// <summary>
            /// Connected whether or not Start or Stop was called. Only IsRunning follows those
            /// calls.
            /// </summary>
            public ProbeStatus ProbeStatus => ProbeStatus.Connected;

            public void Start()
            {
                IsRunning = true;
                // The Connected event reaches only handlers attached before Start. A handler
                // attached later sees the state only through ProbeStatus.
                ProbeStatusEvent?.Invoke(ProbeStatus.Connected);
            }

            public void Stop()
            {
                IsRunning = false;
            }

            public void Activate()
            {
            }

            public void DeActivate()
            {
            }
        }

        private class DpGram : IDpGramMeasurement
        {
            private readonly FakeDpInstrument instrument;
            /// <summary>
            /// Points queued by AddMeasurePoint. Start measures them in the order they were added,
            /// and DeleteMeasurePoints empties the list.
            /// </summary>
            private readonly List<DPGramPoint> points = new List<DPGramPoint>();

            public DpGram(FakeDpInstrument instrument)
            {
                this.instrument = instrument;
            }

            public event ProbeStatusChangedDelegate ProbeStatusChanged { add { } remove { } }

            public event NoiseLevelDelegate NoiseLevelChanged { add { } remove { } }

            public event BeginLevelAdjustmentDelegate BeginLevelAdjustment { add { } remove { } }

            public event BeginMeasurementDelegate BeginMeasurement;

            public event DataReadyDelegate DataReady;

            public event EndLevelAdjustmentDelegate EndLevelAdjustment { add { } remove { } }

            public event OnEndTestDelegate EndTest;

            public event LevelExceededDelegate LevelExceeded { add { } remove { } }

            public event UpdateTimeDelegate UpdateTime { add { } remove { } }

            public event EndMeasurementDelegate EndMeasurement { add { } remove { } }

            public bool AutoStart { get; set; }

            public bool ForcedStart { get; set; }

            public bool EnablePassRefer { get; set; }

            public bool Calibrating => false;

            public bool AutomaticGainControl { get; set; }

            public int F2 { get; set; }

            public double F2F1Ratio { get; set; }

            public bool HasRun { get; private set; }

            public int L1 { get; set; }

            public int L1L2Relation { get; set; }

            public int RejectionLevel { get; set; }

            /// <summary>
            /// Setters like this one have no getter and no field, so the value is discarded. The
            /// found check in Start reads each point's own MinimumLevel instead.
            /// </summary>
            public int MinimumLevel { set { } }

            public int MaxTestPointTime { set { } }

            public int MaxTestTime { set { } }

            public int MinNumberOfPassedTestPoints { set { } }

            public double TargetPressure { get; set; }

            public bool RejectionLevelOff { set { } }

            public float ReliabilityToHardware { get; set; }

            public bool RunDescending { set { } }

            public bool RunInLoops { set { } }

            public StabilityStopCriteria StabilityStopCriteria { set { } }

            public StopCondition StopCondition { set { } }

            public int Tolerance { set { } }

            public bool UsePeakPressure { get; set; }

            public bool UseSimpleView { get; set; }

            public bool UseDualView { get; set; }

            public bool SaveRawDataToFile { get; set; }

            public bool SimulationPass { get; set; }

            public bool DisableMicrophoneCompensation { get; set; }

            /// <summary>
            /// Start sets this true. It becomes false when every point is done or when Stop is
            /// called; with Holds set, it stays true until Stop.
            /// </summary>
            public bool Running { get; private set; }

            public void AddMeasurePoint(DPGramPoint newPoint)
            {
                points.Add(newPoint);
            }

            public void DeleteMeasurePoints()
            {
                points.Clear();
            }

            /// <summary>
            /// Measures every point at once on this thread and ends the test.
            /// </summary>
            public void Start()
            {
                // BeginMeasurement is raised before the Holds check, so a held run still tells its
                // subscribers that it began.
                Running = true;
                BeginMeasurement?.Invoke(0);
                if (instrument.Holds)
                {
                    // A held run measures no points and never raises EndTest. Only Stop clears
                    // Running, and HasRun stays false.
                    return;
                }

                foreach (DPGramPoint point in points)
                {
                    // Example: with F2 = 2000 and a ratio of 1.22, f1 is about 1639.3 Hz, and the
                    // DP frequency 2·f1 − F2 is about 1278.7 Hz.
                    double f1 = point.F2 / F2F1Ratio;
                    double dpFrequency = 2 * f1 - point.F2;
                    double dpLevel = instrument.DpLevelAtF2(point.F2);
                    var x = new double[512];
                    var y = new double[512];
                    // There are 512 bins spaced 22050/4096 ≈ 5.38 Hz apart, covering 0 to about
                    // 2751 Hz. Bins within 3 Hz of the DP frequency get the DP level and all
                    // others the noise floor. For 1278.7 Hz, bins 237 (≈1275.8 Hz) and 238
                    // (≈1281.2 Hz) both get the DP level. A DP frequency past the last bin leaves
                    // the whole spectrum at the noise floor.
                    for (int bin = 0; bin < x.Length; bin++)
                    {
                        x[bin] = bin * 22050.0 / 4096;
                        y[bin] = Math.Abs(x[bin] - dpFrequency) < 3 ? dpLevel : NoiseFloor;
                    }

                    // A point is found only if both conditions hold. With a level of 6 the SNR is
                    // 14 dB, so a point asking for 15 dB SNR, or for a minimum level of 7, is
                    // reported not found.
                    bool found = dpLevel - NoiseFloor >= point.SignalNoiseRelation && dpLevel >= point.MinimumLevel;
                    // One DataReady is raised per point, synchronously and in queue order. It
                    // carries the spectrum, the noise floor, the DP frequency and level, L1, L2
                    // (L1 minus L1L2Relation), f1, F2 and the found flag, and echoes back the
                    // point's own SNR criterion and FrequencyGuid.
                    DataReady?.Invoke(x, y, NoiseFloor, dpFrequency, dpLevel, L1, L1 - L1L2Relation, f1, point.F2, found, false, true, false,
                        point.SignalNoiseRelation, point.FrequencyGuid, 0, 20, false, NoiseFloor, false, 0, DPCriteria.None, 0, 0, 0.99);
                }

                // Running drops and HasRun is set before EndTest, so an EndTest handler already
                // sees a finished measurement.
                Running = false;
                HasRun = true;
                EndTest?.Invoke(0x01, 90, false);
            }

            public void Stop()
            {
                // Only clears Running. No EndTest or other event is raised, so for a held run this
                // is the only way it ends.
                Running = false;
            }

            public void ClearMeasurement()
            {
            }

            public void GotoNextMeasurepoint()
            {
            }

            public void ResetLevelExceeded()
            {
            }

            public void ShutDownMeasurement()
            {
            }

            public void DisengageTimer()
            {
            }

            public void ContinueMeasurement()
            {
            }

            public void PauseMeasurement()
            {
            }

            public void SkipPoint()
            {
            }
        }
    }
}
