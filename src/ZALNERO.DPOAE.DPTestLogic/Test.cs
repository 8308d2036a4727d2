/*
 * Serves as the shared base for DP test kinds. It holds a clone of the test settings, the
 * hardware, and a bin width read from the hardware's DP specifications. Measurement callbacks are
 * passed on to subscribers through events whose add accessors ignore a handler that is already
 * subscribed. Derived classes supply run, pause, stop and data handling and call the protected On
 * methods, while start and completion are also recorded on the session manager under the settings'
 * test name and ear side. Settings must be in place before a start or done callback, and Hardware
 * before the graph index helpers are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.DPTestLogic
{
	public abstract class Test : IDpTest
	{
		#region Fields

		protected readonly DpSessionManager dpSessionManager;

		/// <summary>
		/// Stays 0 until a Hardware assignment finds DP specifications. A later hardware without
		/// specifications keeps the previous value.
		/// </summary>
		private double binWidth;

		private event EventHandler started;
		private event StoppedHandler stopped;
		private event StoppedHandler done;
		private event DataHandler dataReady;
		private event DataHandler probeCheckDataReady;
		private event ProbeStatusChangedHandler probeStatusChanged;
		private event UpdateTimeHandler updateTime;
		private event NoiseLevelChangedHandler noiseLevelChanged;
		private event LevelExceededHandler levelExceeded;
		private event TestStatusChangedHandler testStatusChanged;

		protected TestSettings testSettings;

		private TestStatus testStatus;


        #endregion

        #region Properties

        public TestStatus TestStatus
		{
			get => testStatus;
			set
			{
				// Subscribers are notified only on a real change, so assigning the same status
				// twice raises the event once.
				if (testStatus != value)
				{
					testStatus = value;
					testStatusChanged?.Invoke(testStatus);
				}
			}
		}

		public event DataHandler ProbeCheckDataReady
		{
			add
			{
				// A handler already in the invocation list is not added again, so repeated
				// subscription never causes duplicate calls. Removal is plain delegate removal,
				// and the same pattern is used by every event below.
				if (probeCheckDataReady == null || !ContainsDelegate(probeCheckDataReady.GetInvocationList(), value))
				{
					probeCheckDataReady += value;
				}
			}
			remove => probeCheckDataReady -= value;
		}
		public event TestStatusChangedHandler TestStatusChanged
		{
			add
			{
				if (testStatusChanged == null || !ContainsDelegate(testStatusChanged.GetInvocationList(), value))
				{
					testStatusChanged += value;
				}
			}
			remove => testStatusChanged -= value;
		}
		public event ProbeStatusChangedHandler ProbeStatusChanged
		{
			add
			{
				if (probeStatusChanged == null || !ContainsDelegate(probeStatusChanged.GetInvocationList(), value))
				{
					probeStatusChanged += value;
				}
			}
			remove => probeStatusChanged -= value;
		}
		public event UpdateTimeHandler UpdateTime
		{
			add
			{
				if (updateTime == null || !ContainsDelegate(updateTime.GetInvocationList(), value))
				{
					updateTime += value;
				}
			}
			remove => updateTime -= value;
		}
		public event NoiseLevelChangedHandler NoiseLevelChanged
		{
			add
			{
				if (noiseLevelChanged == null || !ContainsDelegate(noiseLevelChanged.GetInvocationList(), value))
				{
					noiseLevelChanged += value;
				}
			}
			remove => noiseLevelChanged -= value;
		}
		public event LevelExceededHandler LevelExceeded
		{
			add
			{
				if (levelExceeded == null || !ContainsDelegate(levelExceeded.GetInvocationList(), value))
				{
					levelExceeded += value;
				}
			}
			remove => levelExceeded -= value;
		}
		public event EventHandler Started
		{
			add
			{
				if (started == null || !ContainsDelegate(started.GetInvocationList(), value))
				{
					started += value;
				}
			}
			remove => started -= value;
		}
		public event StoppedHandler Stopped
		{
			add
			{
				if (stopped == null || !ContainsDelegate(stopped.GetInvocationList(), value))
				{
					stopped += value;
				}
			}
			remove => stopped -= value;
		}
		public event StoppedHandler Done
		{
			add
			{
				if (done == null || !ContainsDelegate(done.GetInvocationList(), value))
				{
					done += value;
				}
			}
			remove => done -= value;
		}
		public event DataHandler DataReady
		{
			add
			{
				if (dataReady == null || !ContainsDelegate(dataReady.GetInvocationList(), value))
				{
					dataReady += value;
				}
			}
			remove => dataReady -= value;
		}

		public bool SaveRawDataToFile { get; set; }

		public TestType TestType { get; protected set; }
        public EarSide EarSide { get; set; }
        public int TestId { get; set; }
        public int ProbeCorrelation { get; set; }

        public bool IsDone { get; private set; }

        private IGeneralHardware hardware;
        public IGeneralHardware Hardware
		{
			get => hardware;
			set
			{
				hardware = value;
				// Each lookup is null-conditional, so null hardware, a device without
				// IDeviceSpecs, or missing IDPSpecs leaves binWidth unchanged.
				IDPSpecs? specs = Hardware?.GetInterface<IDeviceSpecs>()?.GetSpecifications<IDPSpecs>();
				if (specs != null)
				{
					binWidth = specs.BinWidth;
				}
			}
		}

        public bool AutoRun { get; set; }

        public TestSettings? TestSettings => testSettings;

		#endregion

		#region Constructors

		protected Test(DpSessionManager dpSessionManager)
		{
			this.dpSessionManager = dpSessionManager;
		}

		#endregion

		protected virtual void OnTestStarted(object sender, EventArgs e)
		{
			started?.Invoke(sender, e);
			// testSettings is dereferenced here, so SetTestSettings must have been called before
			// the test starts.
			dpSessionManager.SetStartTime(testSettings.TestName, EarSide);
		}

		protected virtual void OnTestDone(object sender, int testStatus, int probecorrelation, bool syncforcedstart)
		{
			AutoRun = false;

			// The raw int status from the measurement is cast directly to TestStatus, which also
			// raises TestStatusChanged if the value differs.
			TestStatus = (TestStatus)testStatus;
			IsDone = true;

			// A reported correlation of 0 is stored and passed on as 1, while any other value
			// passes through unchanged.
			ProbeCorrelation = probecorrelation == 0 ? 1 : probecorrelation;
			dpSessionManager.SetResults(TestStatus, testSettings.TestName, EarSide, ProbeCorrelation, syncforcedstart);

			// Results are written to the session manager before Done subscribers run, so those
			// subscribers can read the stored results.
			done?.Invoke(sender, testStatus, ProbeCorrelation, syncforcedstart);
		}

		protected virtual void OnProbeStatusChanged(object sender, ProbeStatus status) => probeStatusChanged?.Invoke(status);

		protected virtual void OnUpdateTime(object sender, int timeLeft) => updateTime?.Invoke(timeLeft);

		protected virtual void OnNoiseChanged(object sender, int level, int currentL1, int currentL2) => noiseLevelChanged?.Invoke(level, currentL1, currentL2);

		protected virtual void OnLevelExceeded(object sender) => levelExceeded?.Invoke();

		/// <summary>
		/// The totalPassedCount argument is not used. The count sent out is taken from the selected
		/// session's test at TestManager's current index and ear side, or 0 when no session is
		/// selected.
		/// </summary>
		protected virtual void OnDataReady(TestData data, int totalPassedCount) => dataReady?.Invoke(data, dpSessionManager.SelectedSession?.Test[TestManager.Instance().Index].TotalPassedCount(TestManager.Instance().EarSide) ?? 0);

		public abstract void Run();

		public virtual void PrepareSyncDataChangeSide(EarSide eSide) { }

		public abstract void Stop();

        public virtual void InitTest()
        {

        }

        private static bool ContainsDelegate(IEnumerable<Delegate> list, Delegate value)
		{
			foreach (Delegate d in list)
			{
				// Delegate equality compares target and method, so a new delegate for the same
				// method on the same object counts as a duplicate.
				if (d.Equals(value))
				{
					return true;
				}
			}

			return false;
		}

		public abstract void ResetLevelExceeded();

		public void Run(IDpGeneralMeasurement? measurement)
		{
			// A measurement that is already running is not started again, and a null measurement
			// does nothing.
			if (measurement != null && measurement.Running)
			{
				return;
			}

			measurement?.Start();
		}

		public virtual void GotoNextMeasurepoint()
		{
		}

		public abstract void Continue();

		public abstract void Pause();

		public abstract void SetRejectionLevelOff(bool rejectionLevelOff);

		public virtual void SetRejectionLevel(int level)
		{
		}

		public abstract void DisengageTimer();

		public abstract bool IsRunning();

		public abstract void UpdateSettings();

		/// <summary>
		/// A clone is stored, so later edits to the caller's settings object do not reach this
		/// test.
		/// </summary>
		public virtual void SetTestSettings(TestSettings ts) => testSettings = (TestSettings)ts.Clone();

		public virtual TestSettings? GetTestSettings() => testSettings;

		public virtual List<IMeasurement>? InitHardwareMeasurements(bool createTestDataToSyncData) => null;

		public virtual TestType GetTestSettingsType() => TestType;

		public void Shutdown(IDpGeneralMeasurement? measurement)
		{
			if (measurement != null && measurement.Running)
			{
				measurement.ShutDownMeasurement();
			}

			// Stopped is raised with zero status and correlation and false, even when the
			// measurement is null or was not running.
			stopped?.Invoke(this, 0, 0, false);
		}

		/// <summary>
		/// Probe-check data always reports a count of 0.
		/// </summary>
		public void InvokeProbeDataReady(TestData data) => probeCheckDataReady?.Invoke(data, 0);

		public abstract void ClearData();

		public abstract void Shutdown();

		public abstract void SkipPoint();

		/// <summary>
		/// Converts the DP frequency to a spectrum bin by dividing by scopeFFTFactor times
		/// binWidth, truncated. For example, if the factor were 2 and binWidth 5, a 1000 Hz DP
		/// would give 100. A bin width below 1 means no specs were read, so 0 is returned.
		/// </summary>
		protected int GetGraphStartIndex(double DPFrequency) => binWidth < 1 ? 0 : (int)(DPFrequency / (DPStatic.scopeFFTFactor * binWidth));

		/// <summary>
		/// Here the frequency is multiplied by the factor and divided by binWidth, then 2 bins are
		/// added and the result is capped at max. For example, with a factor of 1 and binWidth 5,
		/// 1000 Hz gives 202, limited to max. Without specs the whole range up to max is used.
		/// </summary>
		protected int GetGraphEndIndex(double F2Frequency, int max) => binWidth < 1 ? max : Math.Min(max, (int)(F2Frequency * DPStatic.scopeFFTFactor / binWidth) + 2);
	}
}
