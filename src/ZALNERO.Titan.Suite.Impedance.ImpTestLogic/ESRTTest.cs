namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	using ImpSettingsData;
	using ImpTestData;
	using Impedance.Enums;
	using ZALNERO.Common.GeneralHardware;
	using ZALNERO.Common.GeneralHardware.Impedance;
	using ZALNERO.Common.GeneralSuiteAndModuleInterface;
	using ZALNERO.Common.StandardCommunication;

	using ImpCommon;

	/// <summary>
	/// This class represents a ESRT Test pressure test.
	/// </summary>
	public class ESRTTest : Test
	{
		/// <summary>
		/// newPressureDelegate is new pressure level takes in the new presure level "out"
		/// </summary>
		public event NewLevelDelegate NewPressureLevelEvent;

		/// <summary>
		/// startPressureDelegate start the pressure level takes in the desired pressure "out"
		/// </summary>
		public event StartLevelDelegate StartPressureLevelEvent;

		/// <summary>
		/// Must be set through SetTestSettings before InitTest, because CreateMeasurement reads it
		/// without a null check.
		/// </summary>
		private ESRTSettings testSettings;
		private IESRTMeasurement hwMeas;

		private TestDataLine dataline;
		private double yaxisoffset;
		/// <summary>
		/// Seconds of finished runs on each ear. They are added to new sample times so each ear's
		/// graph keeps going across runs instead of restarting at zero.
		/// </summary>
		private double elapsedTimeLeft;
		private double elapsedTimeRight;
		private bool running;
		/// <summary>
		/// Set only when the hardware reports a run start. The stop handler uses it so that time is
		/// added only for a run that actually began.
		/// </summary>
		private bool hardwareRunning;

		/// <summary>
		/// Creates an ESRT test.
		/// </summary>
		public ESRTTest()
		{
			this.testType = Impedance.Enums.TestType.ESRTTest;
		}

		/// <summary>
		/// Initializes the Test. Creates a measurement in hardware.
		/// </summary>
		public override void InitTest()
		{
			// The order matters: InitMeasurement returns early unless CreateMeasurement has
			// already produced hwMeas.
			this.CreateMeasurement();
			this.InitMeasurement();
		}

		/// <summary>
		/// Initializes the measurement.
		/// </summary>
		private void InitMeasurement()
		{
			if (this.testSettings == null || this.hwMeas == null) {
				return;
			}

			if (this.testData != null) {
				this.testData.SetTestSettings(this.testSettings.Clone());
			}

			this.testIndex = 0;
			// -1 means no data line exists yet. The start handler sets the real index when the
			// first run begins.
			this.subIndex = -1;
		}

		/// <summary>
		/// Creates an ESRT measurement in hardware.
		/// </summary>
		private void CreateMeasurement()
		{
			if (this.hardware == null) {
				return;
			}

			this.hwMeas = this.hardware.CreateMeasurement<IESRTMeasurement>();
			if (this.hwMeas == null) {
				return;
			}

			this.hwMeas.ProbeFrequency = this.testSettings.ProbetoneFrequency;
			this.hwMeas.StartPressure = 0;
			this.hwMeas.SmoothinIndex = this.testSettings.SmoothingIndex;
			this.hwMeas.NewMeasurement += this.hwMeas_NewMeasurement;
			this.hwMeas.EndMeasurement += this.EndMeasurement;
			this.hwMeas.ESTRMeasurementStart += this.hwMeas_ESRTMeasurementStart;
			this.hwMeas.ESRTMeasurementStop += this.HwMeasOnEsrtMeasurementStop;

			// The measurement base field and hwMeas refer to the same object. RunTest checks one
			// and sets the start pressure on the other.
			this.measurement = hwMeas;
		}

		/// <summary>
		/// handler the ESRT Measurement Stops (after a run)
		/// </summary>
		/// <param name="time"></param>
		private void HwMeasOnEsrtMeasurementStop(int time)
		{
			// running is cleared on every stop so that late samples are ignored, even when no
			// start was seen.
			this.running = false;
			if (!this.hardwareRunning) {
				return;
			}

			this.hardwareRunning = false;
			if (this.earSide == EarSide.left)
				this.elapsedTimeLeft += 0.001 * time;
			if (this.earSide == EarSide.right)
				this.elapsedTimeRight += 0.001 * time;
		}

		/// <summary>
		/// handles the beginging of the ESRT measurement
		/// </summary>
		private void hwMeas_ESRTMeasurementStart()
		{
			this.hardwareRunning = true;
			// Each run gets its own data line, appended to the list for the current ear. subIndex
			// is that line's position in the list.
			this.dataline = new TestDataLine();
			if (this.earSide == EarSide.left) {
				this.dataline.earSide = EarSide.left;
				((ESRTTestData)this.testData).LeftTestDataLineList.Add(this.dataline);
				this.subIndex = ((ESRTTestData)this.testData).LeftTestDataLineList.Count - 1;
			}
			else {
				this.dataline.earSide = EarSide.right;
				((ESRTTestData)this.testData).RightTestDataLineList.Add(this.dataline);
				this.subIndex = ((ESRTTestData)this.testData).RightTestDataLineList.Count - 1;
			}
			this.testObserver.SubTestStart(this.testIndex, this.subIndex);
		}

		/// <summary>
		/// This functions is used to create a list with one instance of the measurement, this list is than used
		/// by the SyncData function to lock the rights to hardware before starting test
		/// </summary>
		public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
		{
			if (this.hardware == null) {
				// With no hardware, callers get null rather than an empty list.
				return null;
			}
			List<IMeasurement> measurements = new List<IMeasurement>();
			IESRTMeasurement hwMeas = this.hardware.CreateMeasurement<IESRTMeasurement>();
			measurements.Add(hwMeas);

			return measurements;
		}

		/// <summary>
		/// Runs the ESRT test.
		/// </summary>
		public override void RunTest()
		{
			if (this.measurement != null) {
				//Set Desired Start Pressure
				if (!testSettings.MeasureAtAmbientpressure) {
					var tympLevel = (int)LogicManager.Instance().NeutralTympLeft;
					if (TestManager.Instance().EarSide == EarSide.right) {
						tympLevel = (int)LogicManager.Instance().NeutralTympRight;
					}
					this.hwMeas.StartPressure = tympLevel;
					if (StartPressureLevelEvent != null) {
						StartPressureLevelEvent(tympLevel);
					}
				}
				try {
					this.measurement.Start();
					// running is set only when Start returns without throwing, so a failed start
					// records no samples.
					this.running = true;
				}
				catch (MeasurementRunningException mre) {
					// Start failures are reported and not rethrown, and StartTest is still sent to
					// the observer below.
					MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_MeasurementRunning, MessagePriority.High, mre);
				}
				catch (HardwareErrorException hee) {
					MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_HardwareError, MessagePriority.High, hee);
				}
				catch (CommandFailedException cfe) {
					if (cfe.ErrorCode == 67305504u) {
						Error error = new Error {
							exception = cfe,
							messagePriority = MessagePriority.High,
							errorCode = 4
						};
						MessageHandler.Instance().Report(error);
					}
					else if ((cfe.ErrorCode & 0xFFFF) == 8u) {
						Error error = new Error {
							exception = cfe,
							messagePriority = MessagePriority.High
						};

						if (cfe.ErrorCode == 33685512u) {
							error.errorCode = 3;
						}
						else if (cfe.ErrorCode == 33619976u) {
							error.errorCode = 4;
						}
						MessageHandler.Instance().Report(error);
					}
					else {
						MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_Unknow_Error, MessagePriority.High, cfe, (int)cfe.ErrorCode);
					}
				}

				this.testObserver.StartTest(this.testIndex, this.subIndex);
			}
		}

		/// <summary>
		/// Set the given test info used in ManualTest
		/// </summary>
		/// <param name="obj"></param>
		public override void SetTestInfo(object obj)
		{
			// The argument is identified by its ToString text, so only objects whose ToString
			// returns this exact string are handled.
			if (obj.ToString() != "PressureTestInfo")
				return;
			var info = obj as PressureTestInfo;
			if (info != null) {
				if (info.TaskDescription == "Add") {
					// "Add" clears every existing subscriber first, so only the most recently
					// added delegates receive pressure events.
					NewPressureLevelEvent = null;
					StartPressureLevelEvent = null;
					NewPressureLevelEvent += info.NewLevelDe;
					StartPressureLevelEvent += info.StartLevelDe;
				}
				else {
					if (NewPressureLevelEvent != null) {
						NewPressureLevelEvent -= info.NewLevelDe;
					}
					if (StartPressureLevelEvent != null) {
						StartPressureLevelEvent -= info.StartLevelDe;
					}
				}
			}
		}

		/// <summary>
		/// Not supported by this test.
		/// </summary>
		public override void ContinueTest()
		{
			// Calling this always throws.
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Starts the test manually.
		/// </summary>
		public override void RunManualTest()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Stops the test manually.
		/// </summary>
		public override void StopManualTest()
		{
			;
		}

		/// <summary>
		/// Called when the test is done. Used by the measurement observer.
		/// </summary>
		/// <param name="errorCode"></param>
		public override void EndMeasurement(int errorCode)
		{
			testObserver.TestDone(testIndex, subIndex);
		}

		/// <summary>
		/// Sets the TestData.
		/// </summary>
		/// <param name="td">TestData to set.</param>
		public override void SetTestData(TestData td)
		{
			this.testData = td;
		}

		/// <summary>
		/// Sets the TestData.
		/// </summary>
		/// <param name="td">TestData to set.</param>
		public override void SetTestDataFromActual(TestData td)
		{
			this.testData = td;
			// Fills in settings only when the data has none. It prefers a copy of the current
			// settings and falls back to default ESRT settings.
			if (td.GetTestSettings() == null) {
				TestSettings tss;
				if (this.testSettings != null) {
					tss = this.testSettings.Clone();
				}
				else {
					tss = new ESRTSettings();
				}
				this.testData.SetTestSettings(tss);
			}
		}

		/// <summary>
		/// To string.
		/// </summary>
		public override string ToString()
		{
			return "ESRTTest";
		}

		/// <summary>
		/// Set the test settings
		/// </summary>
		/// <param name="ts"></param>
		public override void SetTestSettings(TestSettings ts)
		{
			this.testSettings = (ESRTSettings)ts;
		}

		/// <summary>
		/// Get the test settings
		/// </summary>
		public override TestSettings GetTestSettings()
		{
			return this.testSettings;
		}

		/// <summary>
		/// Event handler for new measurements.
		/// </summary>
		/// <param name="time"></param>
		/// <param name="compliance"></param>
		/// <param name="pressure"></param>
		private void hwMeas_NewMeasurement(int time, int compliance, int pressure)
		{
			// Samples that arrive outside a started run are dropped. The current data line is only
			// valid while running is set.
			if (!this.running) {
				return;
			}

			ResultData rd = this.dataline.ResultData;
			// Time is in milliseconds and compliance is in thousandths. A sample at 200 ms with
			// 1.5 s already elapsed on this ear plots at x = 1.7, and compliance 450 becomes 0.45
			// plus the offset.
			double xValue = time * 0.001;
			if (this.earSide == EarSide.left)
				xValue += this.elapsedTimeLeft;
			if (this.earSide == EarSide.right)
				xValue += this.elapsedTimeRight;

			double yValue = compliance*0.001;
			
			yValue += this.yaxisoffset;

			rd.AddXYPoint(new XYPoint(xValue, yValue));

			if (this.testObserver != null)
				this.testObserver.DataReady(this.testIndex);
			if (NewPressureLevelEvent != null)
				this.NewPressureLevelEvent(pressure);
		}

		/// <summary>
		/// Write-only, and each assignment adds to the offset. Setting 0.1 and then 0.2 gives an
		/// offset of 0.3.
		/// </summary>
		public double YAxisOffset
		{
			set { this.yaxisoffset += value; }
		}

		/// <summary>
		/// Returns the accumulated seconds as text with a '.' decimal separator, whatever the
		/// culture. Any side other than left returns the right ear's value.
		/// </summary>
		public override string GetTestDuration(EarSide side)
		{
			return side == EarSide.left ?
				elapsedTimeLeft.ToString(CultureInfo.InvariantCulture)
				: 
				elapsedTimeRight.ToString(CultureInfo.InvariantCulture)
			;
		}
	}
}
