/*
 * Wraps one hardware measurement of the IDpIoMeasurement type, obtained from Hardware, and
 * connects it to the session. InitTest creates the measurement, subscribes to its events and
 * copies the common test settings and levels into it as measure points. The event handlers pass
 * hardware callbacks on to the base Test events. Each data callback is turned into a DPTestLine
 * inside a new DPTestData, which is added to the session through dpSessionManager before
 * OnDataReady is raised. Most control methods expect InitTest to have created the measurement
 * first.
 */
using System;
using System.Collections.Generic;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// Dpio test type: forwards user commands to the single dpIoMeasurement and passes its results
    /// back out as session data and Test events.
    /// </summary>
    public class DpioTest : Test
    {
        /// <summary>
        /// Null until InitTest gets a measurement from Hardware; it stays unchanged if Hardware is
        /// null, and becomes null if CreateMeasurement returns null.
        /// </summary>
        private IDpIoMeasurement dpIoMeasurement;
        /// <summary>
        /// Set only by InitHardwareMeasurements and read by InitTest to decide where ForcedStart
        /// comes from.
        /// </summary>
        private bool protocolTransferInProgress = false;

        public DpioTest(DpSessionManager dpSessionManager) : base(dpSessionManager)
        {
            TestType = TestType.Dpio;
        }
        /// <summary>
        /// Raises the base end-of-test event with the hardware's error code, probe correlation and
        /// forced-start flag passed through unchanged.
        /// </summary>
        private void OnMeasurementDone(int errorCode, int probecorrelation, bool syncforcedstart)
        {
            OnTestDone(this, errorCode, probecorrelation, syncforcedstart);
        }
        private void OnMeasurementBegin(int errorCode)
        {
            // The start event is raised before TestStatus becomes RunningTest, so its handlers
            // still see the previous status; errorCode is not used.
            OnTestStarted(this, new EventArgs());
            TestStatus = TestStatus.RunningTest;
        }
        private void OnCalibrationDone(bool succeeded)
        {
            // Maps the calibration result onto probe status: true gives Ok and false gives Bad.
            if (succeeded)
                OnProbeStatusChanged(this, ProbeStatus.Ok);
            else
                OnProbeStatusChanged(this, ProbeStatus.Bad);
        }
        private void OnCalibrationBegin()
        {
            // Marks the probe as InProgress while the hardware adjusts levels, until
            // OnCalibrationDone sets Ok or Bad.
            OnProbeStatusChanged(this, ProbeStatus.InProgress);
        }
        private void OnUpdateTime(int timeleft)
        {
            OnUpdateTime(this, timeleft);
        }
        private void OnNoiseChanged(int level, int currentL1, int currentL2)
        {
            OnNoiseChanged(this, level, currentL1, currentL2);
        }
        private void OnLevelExceeded()
        {
            OnLevelExceeded(this);
        }

        /// <summary>
        /// Feeds arrays through the normal data path with acceptCount 1 and rejectCount 0, so the
        /// data passes the guard and the line gets Measured 1, Rejected 0 and SnLevel 0.
        /// </summary>
        public void UnitTest(double[] x, double[] y, double DPFreq, double F2)
        {
            OnMeasurementDataReady(x, y, 0, DPFreq, 0, 0, 0, 0, F2,
                false, false, false, false, 0, "", 0, 1, false, 0, false, 0, DPCriteria.None, 0, 0, 0);

        }

        /// <summary>
        /// Runs for each hardware DataReady event and builds one session DPTestData holding one
        /// DPTestLine.
        /// </summary>
        private void OnMeasurementDataReady(double[] x, double[] y, double noiseLevel, 
            double dpFrequency, double dpLevel, double level1, double level2, double f1, double f2, 
            bool dpFound, bool resNoise, bool stableSignal, bool timeElapsed,
            int snRelation, string levelGuid, int rejectCount, int acceptCount, bool calibrating, double presentNoise, bool rejected,
            double simpleViewProgressIndicator, DPCriteria failedCriteria, int pressure, int targetpressure, double reliability)
        {
            // An empty spectrum produces no line, no session data and no event.
            if (x.Length == 0)
            {
                return; // prevent "end of message"
            }
            // Callbacks with no accepted samples are dropped, even when rejectCount is above zero.
            if (acceptCount == 0)
            {
                return; // not valid data
            }
            // Create a line instance representing the data
            DPTestLine line = new DPTestLine
            {
                F1 = f1,
                F2 = f2,
                L1 = level1,
                L2 = level2,
                DpFrequency = dpFrequency,
                DpLevel = dpLevel,
                Noise = noiseLevel,
                Pressure = pressure,
                IsDone = true,
                DPFound = dpFound,
                ResidualNoiseReached = resNoise,
                LevelGuid = levelGuid,
                SnRelation = snRelation,
                Rejected = rejectCount,
                Measured = acceptCount + rejectCount,
                SnLevel = dpLevel - noiseLevel,
                PresentNoise = presentNoise,
                StableSignal = stableSignal,
                TimeElapsed = timeElapsed,
                SimpleViewProgressIndicator = simpleViewProgressIndicator,
                FailedCriteria = failedCriteria,
                Reliability = reliability,
                RecordTime = acceptCount / DpSettingsDefaultValues.BinWidth
            };

            // Add the actual measurement points to the line
            for (int i = GetGraphStartIndex(dpFrequency); i < GetGraphEndIndex(f2, x.Length); i++)
            {
                // x and y are read with the same index, so y must be at least as long as the index
                // range that the graph start and end helpers return.
                line.MeasurementData.Add(new XYPoint(x[i], y[i]));
            }

            // We need to create a testdata object to get the event handler working
            DPTestData data = new DPTestData
            {
                Settings = testSettings,
                Calibrating = calibrating,
                Rejected = rejected,
                TestStatus = TestStatus,
                TestType = TestType.Dpio,
                EarSide = EarSide,
                Pressure = pressure
            };
            // The DPTestData gets the test's current settings, status and ear side, plus the
            // single line above; Measured is accept plus reject, for example 8 and 2 give 10, and
            // SnLevel is dpLevel minus noise, for example 10 minus -5 gives 15.
            data.Add(line);

            // Send test data to be added to session
            dpSessionManager.AddTestDataToSession(data, false);
            // The session receives the data before OnDataReady is raised, so listeners of that
            // event see data already stored.
            OnDataReady(data, 0);
        }

        public override void DisengageTimer()
        {
            // Does nothing when no measurement has been created yet.
            dpIoMeasurement?.DisengageTimer();
        }

        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            // Changes only the stored ear side; later DPTestData objects take it from here.
            EarSide = eSide;
        }

        public override void Continue()
        {
            // Continue and Pause act only while the hardware measurement is running; otherwise
            // they do nothing.
            if (!dpIoMeasurement.Running)
            {
                return;
            }
            dpIoMeasurement.ContinueMeasurement();
            return;
        }

        public override void Pause()
        {
            if (!dpIoMeasurement.Running)
            {
                return;
            }
            dpIoMeasurement.PauseMeasurement();
            return;
        }

        public override void ClearData()
        {
            // Clears only a measurement that has run at least once.
            if (dpIoMeasurement.HasRun)
            {
                dpIoMeasurement.ClearMeasurement();
            }
        }

        public override void SetRejectionLevel(int level)
        {
            // The level goes only to an existing measurement and is not stored in testSettings;
            // InitTest and UpdateSettings later take RejectionLevel from the settings again.
            if (dpIoMeasurement != null)
            {
                dpIoMeasurement.RejectionLevel = level;
            }
        }

        public override void SetRejectionLevelOff(bool inRejectionLevelOff)
        {
            // Stored in the settings first, so the value survives even when no measurement exists
            // and is applied by the next InitTest or UpdateSettings.
            testSettings.CommonSettings.RejectionLevelOff = inRejectionLevelOff;
            if (dpIoMeasurement != null)
            {
                dpIoMeasurement.RejectionLevelOff = inRejectionLevelOff;
            }
        }

        public override void ResetLevelExceeded()
        {
            // ResetLevelExceeded and GotoNextMeasurepoint are passed on only while the measurement
            // is running.
            if (dpIoMeasurement.Running)
            {
                dpIoMeasurement.ResetLevelExceeded();
            }
        }

        public override void GotoNextMeasurepoint()
        {
            if (dpIoMeasurement.Running)
            {
                dpIoMeasurement?.GotoNextMeasurepoint();
            }
        }

        public override void UpdateSettings()
        {
            // Requires a measurement created by InitTest; without one it throws.
            if (dpIoMeasurement == null)
            {
                throw new Exception("Update settings failed");
            }
            // Unlike InitTest, this always takes ForcedStart from TestManager, whatever the
            // protocol transfer state.
            dpIoMeasurement.ForcedStart = TestManager.Instance().ForcedStart;
            dpIoMeasurement.AutoStart = testSettings.CommonSettings.AutoRun;
            dpIoMeasurement.RejectionLevel = testSettings.CommonSettings.RejectionLevel;
            dpIoMeasurement.F2F1Ratio = testSettings.CommonSettings.FrequencyRatio;
            dpIoMeasurement.F2 = testSettings.CommonSettings.Frequency.Value;
            dpIoMeasurement.L1L2Relation = testSettings.CommonSettings.LevelRelation;
            dpIoMeasurement.MaxTestTime = testSettings.CommonSettings.MaxTestTime;
            dpIoMeasurement.StopCondition = testSettings.CommonSettings.StopCondition;
            dpIoMeasurement.RunInLoops = testSettings.CommonSettings.RunInLoops;
            dpIoMeasurement.RunDescending = testSettings.CommonSettings.RunDescending;
            dpIoMeasurement.RejectionLevelOff = testSettings.CommonSettings.RejectionLevelOff;
            dpIoMeasurement.MaxTestPointTime = testSettings.CommonSettings.MaxPointTestTime;
            dpIoMeasurement.StabilityStopCriteria = testSettings.CommonSettings.NoiseStopCondition;
            dpIoMeasurement.ReliabilityToHardware = testSettings.CommonSettings.Reliability;
            dpIoMeasurement.Tolerance = testSettings.CommonSettings.Tolerance;
            dpIoMeasurement.EnablePassRefer = testSettings.CommonSettings.EnablePassRefer;
            bool usePeakPressure = testSettings.CommonSettings.DpPressureType == EarPressureType.Peak;
            dpIoMeasurement.UsePeakPressure =  usePeakPressure;
            // Peak pressure type uses the session's measured peak pressure as the target; any
            // other type sends 0.
            dpIoMeasurement.TargetPressure = usePeakPressure ? dpSessionManager.LogicManager.PeakPressure : 0;
            // The point list is cleared and rebuilt from every level, ignoring the PointsAdded and
            // ManuallyAdded flags that InitTest uses.
            dpIoMeasurement.DeleteMeasurePoints();
            foreach (Level lvl in testSettings.CommonSettings.Levels)
            {
                DPIoPoint point = new DPIoPoint
                {
                    L1 = lvl.Value,
                    SignalNoiseRelation = testSettings.CommonSettings.Frequency.SignalNoiseRelation,
                    ResidualNoise = testSettings.CommonSettings.Frequency.ResidualNoise,
                    LevelGuid = lvl.Guid,
                    Temporary = false
                };
                dpIoMeasurement.AddMeasurePoint(point);
            }
        }

        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            // Must be set before InitTest, which reads it to choose the ForcedStart source.
            protocolTransferInProgress = !createTestDataToSyncData;
            InitTest();
            // The list may hold null if there is no Hardware or no measurement could be created.
            return new List<IMeasurement> { dpIoMeasurement };
        }

        public override void InitTest()
        {
            // Without hardware the previous measurement, if any, is left in place.
            if (Hardware == null)
            {
                return;
            }
            // Each call creates a new measurement and subscribes these handlers to that new
            // instance.
            dpIoMeasurement = Hardware.CreateMeasurement<IDpIoMeasurement>();
            if (dpIoMeasurement == null)
            {
                return;
            }
            dpIoMeasurement.SimulationPass = TestManager.Instance().PassOnSimulate;
            // During a protocol transfer with settings present, ForcedStart comes from the stored
            // settings; otherwise it comes from TestManager.
            if (protocolTransferInProgress && testSettings != null)
            {
                dpIoMeasurement.ForcedStart = testSettings.CommonSettings.ForcedStart;
            }
            else
            {
                dpIoMeasurement.ForcedStart = TestManager.Instance().ForcedStart;
            }
            
            // Handlers are attached before the settings check, so events still reach this test
            // when no settings exist.
            dpIoMeasurement.DataReady += OnMeasurementDataReady;
            dpIoMeasurement.UpdateTime += OnUpdateTime;
            dpIoMeasurement.LevelExceeded += OnLevelExceeded;
            dpIoMeasurement.EndLevelAdjustment += OnCalibrationDone;
            dpIoMeasurement.BeginLevelAdjustment += OnCalibrationBegin;
            dpIoMeasurement.BeginMeasurement += OnMeasurementBegin;
            dpIoMeasurement.EndTest += OnMeasurementDone;
            dpIoMeasurement.NoiseLevelChanged += OnNoiseChanged;

            if (testSettings == null) // If the session doesn't have any testsettings, we can't update the settings
                return;

            dpIoMeasurement.AutoStart = testSettings.CommonSettings.AutoRun;
            dpIoMeasurement.RejectionLevel = testSettings.CommonSettings.RejectionLevel;
            dpIoMeasurement.F2F1Ratio = testSettings.CommonSettings.FrequencyRatio;
            dpIoMeasurement.F2 = testSettings.CommonSettings.Frequency.Value;
            dpIoMeasurement.L1L2Relation = testSettings.CommonSettings.LevelRelation;
            dpIoMeasurement.MaxTestTime = testSettings.CommonSettings.MaxTestTime;
            dpIoMeasurement.StopCondition = testSettings.CommonSettings.StopCondition;
            dpIoMeasurement.RunInLoops = testSettings.CommonSettings.RunInLoops;
            dpIoMeasurement.MinimumLevel = testSettings.CommonSettings.Frequency.MinimumLevel;
            dpIoMeasurement.RunDescending = testSettings.CommonSettings.RunDescending;
            dpIoMeasurement.RejectionLevelOff = testSettings.CommonSettings.RejectionLevelOff;
            dpIoMeasurement.MaxTestPointTime = testSettings.CommonSettings.MaxPointTestTime;
            dpIoMeasurement.StabilityStopCriteria = testSettings.CommonSettings.NoiseStopCondition;
            dpIoMeasurement.ReliabilityToHardware = testSettings.CommonSettings.Reliability;
            dpIoMeasurement.Tolerance = testSettings.CommonSettings.Tolerance;
            dpIoMeasurement.EnablePassRefer = testSettings.CommonSettings.EnablePassRefer;
            // Simple view is on when AdvancedView is off, and dual view is on when SingleView is
            // off.
            dpIoMeasurement.UseSimpleView = !testSettings.CommonSettings.AdvancedView;
            dpIoMeasurement.UseDualView = !testSettings.CommonSettings.SingleView;
            bool usePeakPressure = testSettings.CommonSettings.DpPressureType == EarPressureType.Peak;
            dpIoMeasurement.UsePeakPressure = usePeakPressure;
            dpIoMeasurement.TargetPressure = usePeakPressure ? dpSessionManager.LogicManager.PeakPressure : 0;
            dpIoMeasurement.DisableMicrophoneCompensation = testSettings.CommonSettings.DisableMicrophoneCompensation;
            dpIoMeasurement.SaveRawDataToFile = SaveRawDataToFile;
            // When points were added, the run stops after the point sequence with both time limits
            // set to 0, and only manually added levels become measure points.
            if(testSettings.CommonSettings.PointsAdded)
            {
                dpIoMeasurement.StopCondition = StopCondition.Sequence;
                dpIoMeasurement.MaxTestPointTime = 0;
                dpIoMeasurement.MaxTestTime = 0;
            }
            foreach (Level lvl in testSettings.CommonSettings.Levels)
            {
                // For example, with levels A (manually added), B and C and PointsAdded set, only A
                // is added.
                if (testSettings.CommonSettings.PointsAdded && !lvl.ManuallyAdded)
                    continue;
                DPIoPoint point = new DPIoPoint
                {
                    L1 = lvl.Value,
                    SignalNoiseRelation = testSettings.CommonSettings.Frequency.SignalNoiseRelation,
                    ResidualNoise = testSettings.CommonSettings.Frequency.ResidualNoise,
                    LevelGuid = lvl.Guid,
                    Temporary = false
                };
                dpIoMeasurement.AddMeasurePoint(point);
                // Clearing the flag here and PointsAdded below limits the added-points mode to
                // this single InitTest; the next call adds all levels again.
                lvl.ManuallyAdded = false;
            }
            testSettings.CommonSettings.PointsAdded = false;
        }

        public override void Stop()
        {
            // Stops only a measurement that exists and is running.
            if (dpIoMeasurement?.Running ?? false)
            {
                dpIoMeasurement.Stop();
            }
        }
        public override void Run()
        {
            // Hands the current measurement, which may be null, to the base Run.
            Run(dpIoMeasurement);  
        }

        public override bool IsRunning()
        {
            return dpIoMeasurement?.Running ?? false;
        }

        /// <summary>
        /// Passes the current measurement to the base Shutdown.
        /// </summary>
        public override void Shutdown() { Shutdown(dpIoMeasurement); } // Shut the engine down when exiting app
        /// <summary>
        /// Calls the measurement directly, so InitTest must have created one.
        /// </summary>
        public override void SkipPoint() { dpIoMeasurement.SkipPoint(); }
    }
}
