/*
 * Wraps a hardware DP-gram measurement as a Test. InitTest creates the measurement from Hardware,
 * subscribes to its events and copies the session's common settings and frequency list into it as
 * measure points. The measurement then drives the test through callbacks. Each accepted data
 * sample becomes a DPTestLine inside a new DPTestData, which is added to the session and raised
 * through OnDataReady, while begin, calibration, time, noise and end events are forwarded to the
 * base notifications. UpdateSettings pushes settings and points again to an existing measurement,
 * and the control methods pass through to it, most of them only while it is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.DPTestLogic
{
	public class DpGramTest : Test
	{
		/// <summary>
		/// Shared by every control method and replaced each time InitTest gets past the Hardware
		/// check.
		/// </summary>
		private IDpGramMeasurement dpGramMeasurement;
		/// <summary>
		/// Set by InitHardwareMeasurements to the negation of createTestDataToSyncData. When true,
		/// InitTest takes ForcedStart from the stored settings instead of from TestManager.
		/// </summary>
		private bool protocolTransferInProgress;

		public DpGramTest(DpSessionManager dpSessionManager)
			: base(dpSessionManager)
		{
			TestType = TestType.DpGram;
		}

		/// <summary>
		/// Passes the hardware's error code, probe correlation and sync forced-start flag on
		/// unchanged.
		/// </summary>
		private void OnMeasurementDone(int errorCode, int probecorrelation, bool syncforcedstart)
		{
			OnTestDone(this, errorCode, probecorrelation, syncforcedstart);
		}

		/// <summary>
		/// errorCode is not used here, and TestStatus becomes Measuring only after the started
		/// notification has been raised.
		/// </summary>
		void OnMeasurementBegin(int errorCode)
		{
			OnTestStarted(this, new EventArgs());
			TestStatus = TestStatus.Measuring;
		}

		/// <summary>
		/// Only success is reported; a failed level adjustment raises no probe status change.
		/// </summary>
		void OnCalibrationDone(bool succeeded)
		{
			if (succeeded)
			{
				OnProbeStatusChanged(this, ProbeStatus.CalibrationSucceeded);
			}
		}

		void OnCalibrationBegin()
		{
			OnProbeStatusChanged(this, ProbeStatus.Calibrating);
		}

		/// <summary>
		/// Calls the base overload that also takes the sender; the same pattern is used for noise
		/// and level-exceeded events below.
		/// </summary>
		void OnUpdateTime(int timeleft)
		{
			OnUpdateTime(this, timeleft);
		}

		void OnNoiseChanged(int level, int currentL1, int currentL2)
		{
			OnNoiseChanged(this, level, currentL1, currentL2);
		}

		void OnLevelExceeded()
		{
			OnLevelExceeded(this);
		}

		/// <summary>
		/// Feeds the arrays through the data handler with acceptCount 1, so the sample passes the
		/// accept guard; levels, noise and flags are zero, empty or false.
		/// </summary>
		public void UnitTest(double[] x, double[] y, double DPFreq, double F2)
		{
			OnMeasurementDataReady(x, y, 0, DPFreq, 0, 0, 0, 0, F2, false, false, false, false,0,"",0,1,false,0,false,0,DPCriteria.None,0,0,0);
		}

		void OnMeasurementDataReady(double[] x, double[] y, double noiseLevel, double dpFrequency, double dpLevel, double level1, double level2, double f1, double f2, bool dpFound, bool resNoise, bool stableSignal, bool timeElapsed, int snRelation, string frequencyGuid, int rejectCount, int acceptCount, bool calibrating, double presentNoise, bool rejected, double simpleViewProgressIndicator, DPCriteria failedCriteria,int pressure, int targetpressure, double reliability)
		{
			// An empty spectrum produces no line and no session data.
			if (x.Length == 0)
				return;

			// Samples with no accepted averages are dropped before anything reaches the session.
			if (acceptCount == 0)
				return;

			// Measured counts both kinds of samples: 3 accepted and 1 rejected give Measured 4 and
			// Rejected 1. SnLevel is DP level minus noise, so 10 and -5 give 15. Only points from
			// GetGraphStartIndex(dpFrequency) up to, but not including, GetGraphEndIndex(f2,
			// x.Length) are copied into MeasurementData.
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
				SnRelation = snRelation,
				FrequencyGuid = frequencyGuid,
				Rejected = rejectCount,
				Measured = acceptCount + rejectCount, 
				SnLevel = dpLevel - noiseLevel,
				PresentNoise = presentNoise,
				StableSignal = stableSignal,
				TimeElapsed = timeElapsed,
				SimpleViewProgressIndicator = simpleViewProgressIndicator,
				FailedCriteria = failedCriteria,
				Reliability = reliability,
				RecordTime = acceptCount/ Data.DPSettings.DpSettingsDefaultValues.BinWidth,
			};

			// Don't add unnecessary values to test line
			for (int i = GetGraphStartIndex(dpFrequency); i < GetGraphEndIndex(f2, x.Length); i++)
				line.MeasurementData.Add(new Common.GeneralSuiteAndModuleInterface.XYPoint(x[i], y[i]));

			// Each data event builds a fresh container holding exactly one line, stamped with the
			// current settings, status and ear side. Rejected here is the per-sample flag, not the
			// line's reject count.
			DPTestData data = new DPTestData		{
				Settings = testSettings,
				Calibrating = calibrating,
				Rejected = rejected,
				TestStatus = TestStatus,
				TestType = TestType.DpGram,
				EarSide = EarSide,
				Pressure = pressure,
				TargetPressure = targetpressure
			};
			data.Add(line);

			// The data goes into the session before OnDataReady is raised with index 0.
			dpSessionManager.AddTestDataToSession(data, false);
			OnDataReady(data, 0);
		}

		/// <summary>
		/// Only records the side; the next data event stamps new DPTestData with it.
		/// </summary>
		public override void PrepareSyncDataChangeSide(Common.GeneralSuiteAndModuleInterface.EarSide eSide)
		{
			EarSide = eSide;
		}

		/// <summary>
		/// Unlike InitTest, ForcedStart always comes from TestManager. It also leaves
		/// MinNumberOfPassedTestPoints, the view flags, microphone compensation, raw-data saving
		/// and point MinimumLevel untouched, and it re-adds every frequency regardless of
		/// PointsAdded.
		/// </summary>
		public override void UpdateSettings()
		{
			// Requires InitTest to have created the measurement first.
			if (dpGramMeasurement == null)
				throw new Exception("Update settings failed");

			dpGramMeasurement.ForcedStart = TestManager.Instance().ForcedStart;
			dpGramMeasurement.AutoStart = testSettings.CommonSettings.AutoRun;
			dpGramMeasurement.RejectionLevel = testSettings.CommonSettings.RejectionLevel;
			dpGramMeasurement.F2F1Ratio = testSettings.CommonSettings.FrequencyRatio;
			dpGramMeasurement.L1 = testSettings.CommonSettings.Level.Value;
			dpGramMeasurement.L1L2Relation = testSettings.CommonSettings.LevelRelation;
			dpGramMeasurement.MaxTestTime = testSettings.CommonSettings.MaxTestTime;
			dpGramMeasurement.StopCondition = testSettings.CommonSettings.StopCondition;
			dpGramMeasurement.RunInLoops = testSettings.CommonSettings.RunInLoops;
			dpGramMeasurement.RunDescending = testSettings.CommonSettings.RunDescending;
			dpGramMeasurement.MaxTestPointTime = testSettings.CommonSettings.MaxPointTestTime;
			dpGramMeasurement.StabilityStopCriteria = testSettings.CommonSettings.NoiseStopCondition;
			dpGramMeasurement.RejectionLevelOff = testSettings.CommonSettings.RejectionLevelOff;
			dpGramMeasurement.ReliabilityToHardware = testSettings.CommonSettings.Reliability;
			dpGramMeasurement.Tolerance = testSettings.CommonSettings.Tolerance;
			dpGramMeasurement.EnablePassRefer = testSettings.CommonSettings.EnablePassRefer;
			bool usePeakPressure = testSettings.CommonSettings.DpPressureType == EarPressureType.EarPressure_Peak;
			dpGramMeasurement.UsePeakPressure = usePeakPressure;
			// The logic manager's peak pressure is the target only for the peak pressure type;
			// otherwise the target is 0.
			dpGramMeasurement.TargetPressure = usePeakPressure ? dpSessionManager.LogicManager.PeakPressure : 0;
			// Existing points are cleared before the loop adds one per frequency, so repeated
			// calls don't duplicate them.
			dpGramMeasurement.DeleteMeasurePoints();

			foreach (Frequency f in testSettings.CommonSettings.Frequencies)
			{
				DPGramPoint newDpGramPoint = new DPGramPoint
				{
					F2 = f.Value,
					Mandatory = f.Mandatory,
					SignalNoiseRelation = f.SignalNoiseRelation,
					ResidualNoise = f.ResidualNoise,
					FrequencyGuid = f.Guid,
					Stability = (int)f.Stability,
					Temporary = false
				};

				dpGramMeasurement.AddMeasurePoint(newDpGramPoint);
			}
		}

		/// <summary>
		/// The flag must be set before InitTest, which reads it. The returned list always has one
		/// element, which is null if no measurement was ever created.
		/// </summary>
		public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
		{
			protocolTransferInProgress = !createTestDataToSyncData;

			InitTest();

			return new List<IMeasurement> { dpGramMeasurement };
		}

		public override void InitTest()
		{
			if (Hardware == null)
				return;

			dpGramMeasurement = Hardware.CreateMeasurement<IDpGramMeasurement>();

			// When there is no hardware or the measurement cannot be created, dpGramMeasurement is
			// left null or unchanged; Continue, Pause, ClearData and SkipPoint read it without a
			// null check.
			if (dpGramMeasurement == null)
				return;

			dpGramMeasurement.SimulationPass = TestManager.Instance().PassOnSimulate;
			// Set forced start as test settings has not yet be pulled from session manager and Hardware is not synced
			// Exception is when transferring protocol between two PNs and second PN needs to set forced start state according to previous one
			if (protocolTransferInProgress && testSettings.CommonSettings != null)
				dpGramMeasurement.ForcedStart = testSettings.CommonSettings.ForcedStart;
			else
				dpGramMeasurement.ForcedStart = TestManager.Instance().ForcedStart;

			// Events are wired before the settings check below, so a measurement created without
			// common settings still reports back.
			dpGramMeasurement.DataReady += OnMeasurementDataReady;
			dpGramMeasurement.UpdateTime += OnUpdateTime;
			dpGramMeasurement.LevelExceeded += OnLevelExceeded;
			dpGramMeasurement.EndLevelAdjustment += OnCalibrationDone;
			dpGramMeasurement.BeginLevelAdjustment += OnCalibrationBegin;
			dpGramMeasurement.BeginMeasurement += OnMeasurementBegin;
			dpGramMeasurement.NoiseLevelChanged += OnNoiseChanged;
			dpGramMeasurement.EndTest += OnMeasurementDone;

			// Without common settings the measurement keeps its own values and gets no measure
			// points.
			if (testSettings.CommonSettings == null)
				return;

			dpGramMeasurement.AutoStart = testSettings.CommonSettings.AutoRun;
			dpGramMeasurement.RejectionLevel = testSettings.CommonSettings.RejectionLevel;
			dpGramMeasurement.F2F1Ratio = testSettings.CommonSettings.FrequencyRatio;
			dpGramMeasurement.L1 = testSettings.CommonSettings.Level.Value;
			dpGramMeasurement.L1L2Relation = testSettings.CommonSettings.LevelRelation;
			dpGramMeasurement.MaxTestTime = testSettings.CommonSettings.MaxTestTime;
			dpGramMeasurement.StopCondition = testSettings.CommonSettings.StopCondition;
			dpGramMeasurement.RunInLoops = testSettings.CommonSettings.RunInLoops;
			dpGramMeasurement.RunDescending = testSettings.CommonSettings.RunDescending;
			dpGramMeasurement.MinNumberOfPassedTestPoints = testSettings.CommonSettings.MinPasses;
			dpGramMeasurement.MaxTestPointTime = testSettings.CommonSettings.MaxPointTestTime;
			dpGramMeasurement.StabilityStopCriteria = testSettings.CommonSettings.NoiseStopCondition;
			dpGramMeasurement.RejectionLevelOff = testSettings.CommonSettings.RejectionLevelOff;
			dpGramMeasurement.ReliabilityToHardware = testSettings.CommonSettings.Reliability;
			dpGramMeasurement.Tolerance = testSettings.CommonSettings.Tolerance;
			dpGramMeasurement.EnablePassRefer = testSettings.CommonSettings.EnablePassRefer;
			dpGramMeasurement.UseSimpleView = !testSettings.CommonSettings.AdvancedView;
			dpGramMeasurement.UseDualView = !testSettings.CommonSettings.SingleView;
			bool usePeakPressure = testSettings.CommonSettings.DpPressureType == EarPressureType.EarPressure_Peak;
			dpGramMeasurement.UsePeakPressure = usePeakPressure;
			dpGramMeasurement.TargetPressure = usePeakPressure ? dpSessionManager.LogicManager.PeakPressure : 0;
			dpGramMeasurement.DisableMicrophoneCompensation = testSettings.CommonSettings.DisableMicrophoneCompensation;
			dpGramMeasurement.SaveRawDataToFile = SaveRawDataToFile;
			dpGramMeasurement.DeleteMeasurePoints();

			// Manually added points switch to the manual stop condition, and both time limits are
			// set to 0.
			if (testSettings.CommonSettings.PointsAdded)
			{
				dpGramMeasurement.StopCondition = StopCondition.AllPointsManuallyChanged;
				dpGramMeasurement.MaxTestPointTime = 0;
				dpGramMeasurement.MaxTestTime = 0;
			}

			foreach (Frequency f in testSettings.CommonSettings.Frequencies)
			{
				// In manual mode only manually added frequencies are sent; otherwise all of them
				// are. Each sent frequency has ManuallyAdded cleared, and PointsAdded is cleared
				// after the loop, so the next init sends the full list again.
				if (!testSettings.CommonSettings.PointsAdded || f.ManuallyAdded)
				{
					DPGramPoint newDpGramPoint = new DPGramPoint
					{
						F2 = f.Value,
						Mandatory = f.Mandatory,
						SignalNoiseRelation = f.SignalNoiseRelation,
						ResidualNoise = f.ResidualNoise,
						FrequencyGuid = f.Guid,
						Temporary = false,
						Stability = (int)f.Stability,
						MinimumLevel = f.MinimumLevel
					};

					dpGramMeasurement.AddMeasurePoint(newDpGramPoint);
					f.ManuallyAdded = false;
				}
			}

			testSettings.CommonSettings.PointsAdded = false;
		}

		/// <summary>
		/// Works when no measurement exists and stops it only while it is running.
		/// </summary>
		public override void Stop()
		{
			if (dpGramMeasurement?.Running ?? false)
				dpGramMeasurement.Stop();
		}

		/// <summary>
		/// Requires the measurement to exist; only a running measurement is reset.
		/// </summary>
		public override void ResetLevelExceeded()
		{
			if (dpGramMeasurement.Running)
				dpGramMeasurement.ResetLevelExceeded();
		}

		/// <summary>
		/// Unlike Continue and Pause, this checks for a missing measurement before checking
		/// Running.
		/// </summary>
		public override void GotoNextMeasurepoint()
		{
			if (dpGramMeasurement == null)
				return;

			if (!dpGramMeasurement.Running)
				return;

			dpGramMeasurement.GotoNextMeasurepoint();
		}

		public override void Continue()
		{
			if (!dpGramMeasurement.Running)
				return;

			dpGramMeasurement.ContinueMeasurement();
		}

		public override void Pause()
		{
			if (!dpGramMeasurement.Running)
				return;

			dpGramMeasurement.PauseMeasurement();
		}

		/// <summary>
		/// Only the measurement changes, not testSettings, so a later UpdateSettings or InitTest
		/// puts back the settings value.
		/// </summary>
		public override void SetRejectionLevel(int level)
		{
			if (dpGramMeasurement != null)
				dpGramMeasurement.RejectionLevel = level;
		}

		/// <summary>
		/// Stored in the settings first so that later UpdateSettings or InitTest calls keep it.
		/// CommonSettings must be non-null.
		/// </summary>
		public override void SetRejectionLevelOff(bool inRejectionLevelOff)
		{
			testSettings.CommonSettings.RejectionLevelOff = inRejectionLevelOff;

			if (dpGramMeasurement != null)
				dpGramMeasurement.RejectionLevelOff = inRejectionLevelOff;
		}
		/// <summary>
		/// MaxTestTime is zeroed before the timer is disengaged; both steps are skipped when there
		/// is no measurement.
		/// </summary>
		public override void DisengageTimer()
		{
			if (dpGramMeasurement != null)
				dpGramMeasurement.MaxTestTime = 0;
			dpGramMeasurement?.DisengageTimer();
		}

		/// <summary>
		/// Data is cleared only when the measurement has run.
		/// </summary>
		public override void ClearData()
		{
			if (dpGramMeasurement.HasRun)
				dpGramMeasurement.ClearMeasurement();
		}

		/// <summary>
		/// Hands the current measurement, possibly null, to the base Run.
		/// </summary>
		public override void Run()
		{
			Run(dpGramMeasurement);
		}

		/// <summary>
		/// Reports false when no measurement exists.
		/// </summary>
		public override bool IsRunning()
		{
			return dpGramMeasurement?.Running ?? false;
		}

		/// <summary>
		/// Hands the current measurement, possibly null, to the base Shutdown.
		/// </summary>
		public override void Shutdown()
		{
			Shutdown(dpGramMeasurement);
		}

		/// <summary>
		/// Unlike Pause and Continue, this does not check Running, so the skip reaches the
		/// measurement in any state.
		/// </summary>
		public override void SkipPoint()
		{
			dpGramMeasurement.SkipPoint();
		}
	}
}
