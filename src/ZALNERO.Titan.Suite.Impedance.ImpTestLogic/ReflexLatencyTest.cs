/*
 * Runs a reflex latency test for one ear as a series of rows, one for each entry of
 * SubReflexSettingsList. RunTest moves measurementCounter to the next AutoRun row and gives that
 * row a fresh data line. It then configures the ILatencyMeasurement through InitMeasurement and
 * either starts it or pauses for a level choice or a warning. The hardware events write impedance
 * and time points, level, pressure and latency into the left or right ReflexMatrixData at that
 * row, and report to testObserver. EndMeasurement decides whether the test, a sub test or a retry
 * comes next. SetTestSettings must run before SetTestData, and SetTestData before any run, because
 * the matrices and row count come from those calls.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ImpCommon;
using ImpCommon.Properties;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Defines;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using IACommonControls;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
	public partial class ReflexLatencyTest : Test
	{
		/// <summary>
		/// Index of the active row in SubReflexSettingsList, or -1 when idle. The live event
		/// handlers drop data while it is -1. RunTest increments it before searching, so a start
		/// from -1 begins at row 0.
		/// </summary>
		int measurementCounter = -1;
		/// <summary>
		/// Makes sure testObserver.StartTest is sent only once per run. It is cleared when the last
		/// row ends and in Stop, and RunManualTest sets it to true so StartTest is not sent at all.
		/// </summary>
		bool isStartCalled;

		/// <summary>
		/// After CreateMeasurement or RunManualTest this is the same object as the base
		/// measurement. After InitHardwareMeasurements it is the last measurement created there.
		/// </summary>
		ILatencyMeasurement hwMeas;
		ReflexLatencySettings testSettings;
		ReflexMatrixData reflexMatrixDataLeft;
		ReflexMatrixData reflexMatrixDataRight;
		/// <summary>
		/// Set whenever RunTest pauses instead of starting. ContinueTest consumes it to check the
		/// warning level before calling Run.
		/// </summary>
		bool validateValueBeforeContinue;
		/// <summary>
		/// Set by EndMeasurement for codes 2 and 1. The next RunTest reads and clears them to
		/// choose the pause reason.
		/// </summary>
		bool isStoppedTooHigh;
		bool isStoppedReflexLevelNotFound;
		/// <summary>
		/// While true, the next reflex sample stores level and pressure on the row's line and calls
		/// DataReady. It is then cleared, so this happens once per measurement. It is reset to true
		/// before each row.
		/// </summary>
		bool isFirstTime = true;
		/// <summary>
		/// Level used when ManualIntensitySelection is on. SetManualTestInfo replaces it, and
		/// ContinueTest compares it with ShowWarningLevel.
		/// </summary>
		int manualReflexLevel = 70;

		/// <summary>
		/// Number of row in the matrix
		/// </summary>
		int numberOfRow;

		int controlIndexToClear = -1;

		public ReflexLatencyTest()
		{
			this.testType = TestType.ReflexSettings;
			this.isStartCalled = false;

		}

		/// <summary>
		/// measurementCounter is still -1 at this point, so InitMeasurement only checks for a
		/// measurement and applies no settings. The settings are applied later from RunTest.
		/// </summary>
		public override void InitTest()
		{
			CreateMeasurement();
			InitMeasurement();
		}

		private void InitMeasurement()
		{
			// hwMeas is null when the hardware is missing or CreateMeasurement returned null.
			if (hwMeas == null)
				return; //return if hwMeas is null
			
			// The row index must be valid, because every setting below is read from the current
			// row.
			if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
			{
				hwMeas.TympFrequency = 226;
				// The pressure chosen here is overwritten by the manual or automatic branch
				// further down.
				if (earSide == EarSide.ES_LEFT)
					hwMeas.TestPressure = LogicManager.Instance().NeutralTympLeft;
				else
					hwMeas.TestPressure = LogicManager.Instance().NeutralTympRight;

				if (testSettings.ManualIntensitySelection)
				{
					hwMeas.AutomaticLevelSearch = false;
					hwMeas.Level = manualReflexLevel;
				}
				else
				{
					hwMeas.AutomaticLevelSearch = true;
					hwMeas.StartSearchLevel = 80;
					// Upper bound of the automatic search. For example, with StopLevel 105: a
					// warning level of 0 gives 95, a warning of 100 (not above 105) gives 85, and
					// a warning of 110 gives 95 again.
					if (testSettings.ShowWarningLevel == 0)
						hwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[measurementCounter].StopLevel - 10;
					else if (testSettings.ShowWarningLevel <= testSettings.SubReflexSettingsList[measurementCounter].StopLevel)
						hwMeas.MaxSearchLevel = testSettings.ShowWarningLevel - 15;
					else
						hwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[measurementCounter].StopLevel - 10;
				}

				//Manual Reflex Mode
				if (isManualMode)
				{
					// Manual mode uses the pressure stored in the settings. Otherwise the ear's
					// neutral pressure is used and also written back into testSettings, which
					// AddNewReflexLatencyTestDataLine and SetManualTestInfo read.
					hwMeas.SetPressureBeforeMeasuring = true;
					hwMeas.TestPressure = testSettings.TestPressure;
				}
				else
				{
					hwMeas.SetPressureBeforeMeasuring = true;
					hwMeas.TestPressure = GetTestPressure();
					testSettings.TestPressure = GetTestPressure();
				}

				// Output, stimulus frequency and stimulus type all come from the current row.
				hwMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Output);
				hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
				hwMeas.StimulusType = ConvertStimulusTypeToHWEnum(false, testSettings.SubReflexSettingsList[measurementCounter].Stimulus);

				//NOTE: Decay Has to be max 300 Because of functional
				hwMeas.Duration = 300;
				hwMeas.AutomaticGainControl = testSettings.AGC;
				hwMeas.PressureCompensation = testSettings.NoPressureCompensation;
				hwMeas.ForcedStart = ForcedStart;
			}
		}

		/// <summary>
		/// Creates the live measurement, stores it in both hwMeas and the base measurement, and
		/// attaches the live handlers. If the hardware or the created measurement is null, it
		/// returns early, hwMeas stays null and no handlers are attached.
		/// </summary>
		private void CreateMeasurement()
		{
			if (hardware == null)
				return;

			hwMeas = hardware.CreateMeasurement<ILatencyMeasurement>();

			if (hwMeas == null)
				return;

			measurement = hwMeas;

			hwMeas.NewMeasurement += hwMeas_NewMeasurement;
			hwMeas.NewReflexMeasurement += hwMeas_NewReflexMeasurement;
			hwMeas.ReflexStart +=new ReflexStartDelegate(hwMeas_ReflexStart);
			measurement.EndMeasurement += measurement_EndMeasurement;
		}

		/// <summary>
		/// Forwards the stimulus level of a starting reflex to the control as a
		/// StimulusLevelMessage. The pressure argument is not passed on.
		/// </summary>
		private void hwMeas_ReflexStart(double level,double pressure)
		{
       StimulusLevelMessage slMessage = new StimulusLevelMessage();
       slMessage.StimulusLevel = level;

       testObserver.SendMessageToControl(slMessage);
		}

		/// <summary>
		/// Returns LogicManager's neutral tympanometry pressure for the ear in earSide, using the
		/// left value for ES_LEFT and the right value for any other side.
		/// </summary>
		public double GetTestPressure()
		{
			double testPressure;
			if (earSide == EarSide.ES_LEFT)
				testPressure = LogicManager.Instance().NeutralTympLeft;
			else
				testPressure = LogicManager.Instance().NeutralTympRight;
			return testPressure;
		}

		#region FromSyncData

		/// <summary>
		/// Builds one fully configured measurement per row for the sync-data path, wired to the
		/// FromSyncData handlers. measurementCounter starts at 0 because those handlers write to
		/// the current row and EndMeasurementFromSyncData advances it. The method returns null when
		/// hardware is missing or there are no rows.
		/// </summary>
		public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
		{
			if (hardware == null)
				return null;

			measurementCounter = 0;

			List<IMeasurement> measurements = new List<IMeasurement>();

			for (int i = 0; i < testSettings.SubReflexSettingsList.Count; i++)
			{
				ILatencyMeasurement tempHwMeas = hardware.CreateMeasurement<ILatencyMeasurement>();
				hwMeas = tempHwMeas;

				tempHwMeas.NewMeasurement += hwMeas_NewMeasurementFromSyncData;
				tempHwMeas.NewReflexMeasurement += hwMeas_NewReflexMeasurementFromSyncData;
				tempHwMeas.EndMeasurement += EndMeasurementFromSyncData;
				tempHwMeas.ReflexStart += new ReflexStartDelegate(hwMeasurement_ReflexStart);
				//NOTE: Decay Has to be max 300 Because of functional
				tempHwMeas.Duration = 300;
				tempHwMeas.TympFrequency = 226;

				// Unlike the live path, no Level is set here when manual intensity is selected,
				// and pressure is not set before measuring.
				tempHwMeas.AutomaticLevelSearch = !testSettings.ManualIntensitySelection;
				tempHwMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[i].Output);
				tempHwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[i].Stimulus);
				tempHwMeas.StimulusType = ConvertStimulusTypeToHWEnum(false, testSettings.SubReflexSettingsList[i].Stimulus);
				tempHwMeas.PressureCompensation = testSettings.NoPressureCompensation;
				tempHwMeas.AutoStart = testSettings.AutoRun;
				tempHwMeas.StartSearchLevel = 80;
				
				if (testSettings.ShowWarningLevel == 0)
					tempHwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[i].StopLevel - 10;
				else if (testSettings.ShowWarningLevel <= testSettings.SubReflexSettingsList[i].StopLevel)
					tempHwMeas.MaxSearchLevel = testSettings.ShowWarningLevel - 15;
				else
					tempHwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[i].StopLevel - 10;
				// A warning level of 0 means no warning, so SearchWarningLevel is set only when
				// one is configured.
				if (testSettings.ShowWarningLevel != 0)
					tempHwMeas.SearchWarningLevel = testSettings.ShowWarningLevel;
				tempHwMeas.SetPressureBeforeMeasuring = false;
				tempHwMeas.DisplayOptions.DisplayPositive = testSettings.DisplayPositive;
				tempHwMeas.AutomaticGainControl = testSettings.AGC;

				// Chooses the display scale maximum: 0.15 when DisplayAs_0_15 is set, otherwise
				// 0.25.
				if (testSettings.DisplayAs_0_15)
					tempHwMeas.DisplayOptions.MaxScale = 0.15;
				else
					tempHwMeas.DisplayOptions.MaxScale = 0.25;

				measurements.Add(tempHwMeas);
				isFirstTime = true;
			}

			if (measurements.Count == 0)
				return null;

			return measurements;
		}

		#endregion FromSyncData

		/// <summary>
		/// Handles the end of a live measurement. Code 0 either finishes the test on the last row
		/// or reports the sub test as done. Codes 1 and 2 step the counter back, so the next
		/// RunTest, which increments it, returns to the same row and pauses with the matching
		/// reason. Any other code is only reported.
		/// </summary>
		private void measurement_EndMeasurement(int errorCode)
		{
			controlIndexToClear = -1;

			switch (errorCode)
			{
				case 0: // no error
					// The counter is reset to -1 before TestDone, so the observer receives -1 as
					// the row index.
					if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
					{
						measurementCounter = -1;
						testObserver.TestDone(this.testIndex, measurementCounter);
						isStartCalled = false;
					}
					else
					{
						// When testState is NONE, no sub test is reported and the counter steps
						// back, so the next RunTest repeats this row.
						if (testState != TitanTestState.NONE)
						{
							testObserver.SubTestDone(measurementCounter);
						}
						else
							measurementCounter--;
					}

					break;
				case 2: // There was to high level
					isStoppedTooHigh = true;
					// For example, row 2 ending with code 2 leaves the counter at 1 and reports
					// SubTestDone(2). The next RunTest brings it back to 2 and pauses with
					// REFLEX_LEVEL_TOO_HIGH.
					measurementCounter--;
					testObserver.SubTestDone(measurementCounter + 1);
					break;																	
				case 1: // Reflex level not found
					isStoppedReflexLevelNotFound = true;
					measurementCounter--;
					testObserver.SubTestDone(measurementCounter + 1);
					break;
				default:
					MessageHandler.Instance().Report(errorCode, null);
					break;
			}			
		}

		/// <summary>
		/// Live reflex sample handler. It adds (time, impedance) to the row's result curve and a
		/// stimulus point limited to time 300, records level and pressure on the first sample, and
		/// sends tdInfo to the control for the graph.
		/// </summary>
		private void hwMeas_NewReflexMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
		{
			if (measurementCounter == -1)
				return;

			// Save for Plot Screen
			ReflexTestDataInfo tdInfo = new ReflexTestDataInfo();
			tdInfo.Row = measurementCounter;
			tdInfo.Col = 0;
			tdInfo.TestType = testType;
			tdInfo.RtTestId = testIndex;
			tdInfo.Earside = earSide;

			// The casts expect the last line of the row to be the ReflexLatencyTestDataLine added
			// by AddNewReflexLatencyTestDataLine.
			if (this.EarSide == EarSide.ES_LEFT)
				((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
			else
				((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));

			tdInfo.SetReflexXYPoint(time, impedance);

			// The stimulus trace stops at 300, the measurement Duration. A sample at time 450 adds
			// the point (300, 0).
			if (time <= 300)
			{
				if (this.EarSide == EarSide.ES_LEFT)
					((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(time, 0));
				else
					((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(time, 0));

				tdInfo.SetStimulusXYPoint(time, 0);
			}
			else
			{
				tdInfo.SetStimulusXYPoint(300, 0);

				if (this.EarSide == EarSide.ES_LEFT)
					((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(300, 0));
				else
					((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(300, 0));
			}

			// Save for LogReport
			if (isFirstTime)
			{
				// Level and Pressure take the first sample's stimulus level and the hardware test
				// pressure, both truncated to int. Level replaces the default of 80 set when the
				// line was created.
				if (this.EarSide == EarSide.ES_LEFT)
				{
					((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).Level = (int)stimulusLevel;
					((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).Pressure = (int)hwMeas.TestPressure;
				}
				else
				{
					((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).Level = (int)stimulusLevel;					
					((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).Pressure = (int)hwMeas.TestPressure;
				}

				testObserver.DataReady(measurementCounter);
				isFirstTime = false;
			}

			// Show Info on Graph

			if (testObserver != null)
				testObserver.SendMessageToControl(tdInfo);
		}

		/// <summary>
		/// Stores the latency on the current row's last line and signals DataReady. Nothing is
		/// stored while idle.
		/// </summary>
		private void hwMeas_NewMeasurement(double latency)
		{
			if (measurementCounter == -1)
				return;

			if (earSide == EarSide.ES_LEFT)
				((ReflexLatencyTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).LatencyValue = latency;
			else
				((ReflexLatencyTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).LatencyValue = latency;

			testObserver.DataReady(measurementCounter);
		}

		/// <summary>
		/// Advances to the next row and starts or pauses it. Steps: increment the counter, clear
		/// all rows when starting at row 0, find the next AutoRun row, check the contralateral
		/// licence, add a fresh line, notify the start, then pause after an abnormal end, pause for
		/// a manual level, show a warning, or start.
		/// </summary>
		public override void RunTest()
		{
			measurementCounter++;
			controlIndexToClear = measurementCounter;

			bool foundNextMeasurement = false;
			ClearOnFirstRun();
			// For example, with AutoRun flags [false, true, true] and a counter of -1, the
			// increment gives 0 and the search selects row 1.
			for (int i = measurementCounter; i < testSettings.SubReflexSettingsList.Count; i++)
			{
				if (testSettings.SubReflexSettingsList[i].AutoRun)
				{
					measurementCounter = i;
					foundNextMeasurement = true;
					break;
				}
			}

			// No AutoRun row remains. TestDone receives the incremented counter, which can equal
			// the row count, and the test then returns to idle.
			if (foundNextMeasurement == false) // The test is completed
			{
				testObserver.TestDone(testIndex, measurementCounter);
				measurementCounter = -1;
				return;
			}

			isFirstTime = true;

			Error newError;
			//Is function enabled states if level is not found due to lack of licence
			if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count && testSettings.SubReflexSettingsList[measurementCounter].Output != Output.IPSI)
			{
				if (LicenseHolder.Instance().HasLicenseToReflexContra == false)
				{
					newError = new Error();
					newError.messagePriority = MessagePriority.Important;
					newError.errorCode = 1003;
					MessageHandler.Instance().Report(newError);
					//Consider this as a try
					if (measurementCounter == 0)
					{
						testObserver.TestDone(testIndex, measurementCounter);
						return;
					}
					else if (measurementCounter + 1 < testSettings.SubReflexSettingsList.Count)
					{
						testObserver.SubTestDone(measurementCounter);
						return;
					}
					else if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
					{
						testObserver.TestDone(testIndex, measurementCounter);		
					}
					return;				
				}
			}

			// The new line replaces any earlier data of this ear in the row, so a repeated attempt
			// starts with an empty curve.
			AddNewReflexLatencyTestDataLine(measurementCounter);

			if (measurement != null && measurement.Running == false)
			{
				if (testState != TitanTestState.NONE)
				{
					if (testObserver != null)
					{
						testObserver.SubTestStart(testIndex, measurementCounter);
						if (isStartCalled == false)
						{
							testObserver.StartTest(testIndex, measurementCounter);
							isStartCalled = true;
						}
					}
				}
			}

			// After a code 1 or 2 ending, the run pauses with the matching reason.
			// validateValueBeforeContinue makes ContinueTest check the warning level before
			// starting.
			if (this.isStoppedReflexLevelNotFound)
			{
				this.isStoppedReflexLevelNotFound = false;
				validateValueBeforeContinue = true;
				if (testObserver != null)
					testObserver.DoPause(testIndex, measurementCounter, (int)PauseReason.REFLEX_LEVEL_NOT_FOUND);
			}
			else if (this.isStoppedTooHigh)
			{
				this.isStoppedTooHigh = false;
				validateValueBeforeContinue = true;
				if (testObserver != null)
					testObserver.DoPause(testIndex, measurementCounter, (int)PauseReason.REFLEX_LEVEL_TOO_HIGH);
			}
			else
			{
				// With manual intensity, the measurement is configured at manualReflexLevel and
				// the run pauses for a level choice. ContinueTest then starts it.
				if (testSettings.ManualIntensitySelection)
				{
					validateValueBeforeContinue = true;
					InitMeasurement();
					//Do Pause
					testObserver.DoPause(testIndex, measurementCounter, (int)PauseReason.DECIBEL_SELETION);
					return;
				}
				else
				{
					InitMeasurement();
					int reflexValue;

					
						// A result of -1 means no stored reflex for this ear, output and stimulus,
						// and the automatic level search is kept.
						reflexValue = LogicManager.Instance().
							GetDetectedReflex(earSide,
							testSettings.SubReflexSettingsList[
							measurementCounter].Output,
							testSettings.SubReflexSettingsList[
							measurementCounter].Stimulus,
							TestStopCriteria.RunAvgAndSigLevel,
							5,
							80);


						// With a known reflex, the level is fixed at reflex + 10, capped at 100.
						// If that reaches ShowWarningLevel, a warning is shown instead of
						// starting. For example, reflex 85 with warning 95 gives level 95 and a
						// warning, while reflex 80 gives 90 and the measurement starts.
						if (reflexValue != -1)
						{
							if (testSettings.ManualIntensitySelection == false)
							{
								hwMeas.AutomaticLevelSearch = false;
								SetNewReflexLevel(reflexValue);
							}
							if (testSettings.ShowWarningLevel != 0 &&
								testSettings.ShowWarningLevel <= hwMeas.Level)
							{
								testObserver.ShowWarning(measurementCounter, "", (int)hwMeas.Level);
							}
							else
							{
								Run();
							}
						}
						else
						{
							Run();
						}
					}
			}
		}

		/// <summary>
		/// Sets the stimulus level 10 above the detected reflex value,
		/// limited to a maximum of 100
		/// </summary>
		/// <param name="reflexValue"></param>
		private void SetNewReflexLevel(int reflexValue)
		{
			// Out-of-range rows leave the level unchanged. Examples: 85 becomes 95, and 95 becomes
			// 100 because 105 exceeds the cap.
			if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
			{
				int stop = 100;

				if (reflexValue + 10 <= stop)
				{
					hwMeas.Level = reflexValue + 10;
				}
				else
					hwMeas.Level = stop;
			}
		}

		/// <summary>
		/// When the run starts at row 0 outside manual mode, every row gets a fresh line for this
		/// ear, so results from an earlier run are not shown next to the new ones.
		/// </summary>
		private void ClearOnFirstRun()
		{
			//Clear first time
			if (measurementCounter.Equals(0) && IsManualMode == false)
			{
				for (int i = 0; i < numberOfRow; i ++)
				{
					AddNewReflexLatencyTestDataLine(i);
				}
			}
		}

		/// <summary>
		/// Clears this ear's data in the row and adds one new line. The live handlers later reach
		/// it through GetLastDataLine. Stimulus, output and the initial level of 80 are set only
		/// when the row index is valid.
		/// </summary>
		private void AddNewReflexLatencyTestDataLine(int row)
		{
			ReflexLatencyTestDataLine latencyLine = new ReflexLatencyTestDataLine();
			latencyLine.earSide = EarSide;

			//Manual Reflex Mode
			if (isManualMode)
			{
				latencyLine.TestPressure = testSettings.TestPressure;
			}
			else
			{
				latencyLine.TestPressure = GetTestPressure();
			}

			if (0 <= row && row < testSettings.SubReflexSettingsList.Count)
			{
				latencyLine.Stimulus = testSettings.SubReflexSettingsList[row].Stimulus;
				latencyLine.Output = testSettings.SubReflexSettingsList[row].Output;
				latencyLine.Level = 80;
			}

			if (this.EarSide == EarSide.ES_LEFT)
			{
				reflexMatrixDataLeft.GetTestData(row, 0).ClearSideData(EarSide);
				reflexMatrixDataLeft.GetTestData(row, 0).AddTestDataLine(latencyLine);
			}
			else
			{
				reflexMatrixDataRight.GetTestData(row, 0).ClearSideData(EarSide);
				reflexMatrixDataRight.GetTestData(row, 0).AddTestDataLine(latencyLine);
			}
		}

		/// <summary>
		/// Starts the current measurement. Exceptions from Start are reported through
		/// MessageHandler and not rethrown, so the test stays at the current row.
		/// </summary>
		private void Run()
		{
			if (measurement != null)
			{
				try
				{
					controlIndexToClear = measurementCounter;
					measurement.Start();
				}
				catch (MeasurementRunningException ex)
				{
					MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Important, ex);
				}
				catch (HardwareErrorException ex)
				{
					MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Important, ex);
				}
				catch (CommandFailedException ex)
				{
					// Only failures whose low 16 bits equal 0x08 are mapped. Three specific codes
					// become error numbers 3, 4 and 900, and any other matching code is reported
					// with the Error's default errorCode.
					if ((ex.ErrorCode & 0x0000ffff) == 0x08)
					{
						Error e = new Error();
						e.exception = ex;
						e.messagePriority = MessagePriority.Important;

						if (ex.ErrorCode == 0x02020008)
							e.errorCode = 3;
						else if (ex.ErrorCode == 0x02010008)
							e.errorCode = 4;
						else if (ex.ErrorCode == 0x01020004)
							e.errorCode = 900;

						MessageHandler.Instance().Report(e);
					}
					else
						MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Important, ex, (int)ex.ErrorCode);
				}
				catch (NotSupportedByFirmwareException ex)
				{
					MessageHandler.Instance().Report(ex.RequiredVersion.ToString(), MessagePriority.Important, ex, 0x7a120);
				}
			}
		}

		/// <summary>
		/// Starts a manual run. The counter is set to -1 so RunTest begins at row 0. A new
		/// measurement is created and wired to the live handlers, and pressure comes from the
		/// settings.
		/// </summary>
		public override void RunManualTest()
		{
			measurementCounter = -1;

			if (hardware == null)
				return; //return if hardware is null

			hwMeas = hardware.CreateMeasurement<ILatencyMeasurement>();

			measurement = hwMeas;

			hwMeas.NewMeasurement += hwMeas_NewMeasurement;
			hwMeas.NewReflexMeasurement += hwMeas_NewReflexMeasurement;
			hwMeas.ReflexStart +=new ReflexStartDelegate(hwMeas_ReflexStart);
			measurement.EndMeasurement += measurement_EndMeasurement;

			// Marked as started so RunTest does not send StartTest for a manual run.
			isStartCalled = true;

			//Needed for Metallic transducers
			hwMeas.SetPressureBeforeMeasuring = true;
			hwMeas.TestPressure = testSettings.TestPressure;
			hwMeas.ForcedStart = ForcedStart;

			RunTest();
		}

		public override void StopManualTest()
		{
			Stop();
		}

		public override string ToString()
		{
			return "ReflexLatency";
		}

		public override void SetTestSettings(TestSettings ts)
		{			
			this.testSettings = (ReflexLatencySettings)ts;
		}

		public override TestSettings GetTestSettings()
		{
			return this.testSettings;
		}

		/// <summary>
		/// Returns the same fixed duration text for both ears.
		/// </summary>
		public override string GetTestDuration(EarSide side)
		{
			return "0.3";
		}

		/// <summary>
		/// testSettings must already be set, because the row count comes from it. Both matrices are
		/// initialised with one row per setting and a single column, and receive the settings.
		/// </summary>
		public override void SetTestData(TestData td)
		{
			this.testData = td;

			this.numberOfRow = this.testSettings.SubReflexSettingsList.Count;

			((ReflexTestData)this.testData).ReflexMatrixDataLeft.InitNewMatrix(numberOfRow, 1, TestType.ReflexSettings, EarSide.ES_LEFT);
			((ReflexTestData)this.testData).ReflexMatrixDataRight.InitNewMatrix(numberOfRow, 1, TestType.ReflexSettings, EarSide.ES_RIGHT);

			this.reflexMatrixDataLeft = ((ReflexTestData)this.testData).ReflexMatrixDataLeft;
			this.reflexMatrixDataRight = ((ReflexTestData)this.testData).ReflexMatrixDataRight;
			this.reflexMatrixDataLeft.SetTestSettings(testSettings);
			this.reflexMatrixDataRight.SetTestSettings(testSettings);
		}

		/// <summary>
		/// Takes over the matrices from existing test data without InitNewMatrix or
		/// SetTestSettings.
		/// </summary>
		public override void SetTestDataFromActual(TestData td)
		{
			this.testData = td;

			this.numberOfRow = this.testSettings.SubReflexSettingsList.Count;

			this.reflexMatrixDataLeft = ((ReflexTestData)this.testData).ReflexMatrixDataLeft;
			this.reflexMatrixDataRight = ((ReflexTestData)this.testData).ReflexMatrixDataRight;
		}

		/// <summary>
		/// Only a running measurement is stopped. Stopping returns the counter to idle and allows
		/// StartTest to be sent again.
		/// </summary>
		public override void Stop()
		{
			if (measurement.Running)
			{
				measurement.Stop();
				measurementCounter = -1;
				isStartCalled = false;
			}
		}

		/// <summary>
		/// The info object is recognised by its ToString text. The settings pressure is always
		/// applied, and the "SetNewIntensity" description also sets a fixed level, which becomes
		/// the new manualReflexLevel.
		/// </summary>
		public override void SetManualTestInfo(object obj)
		{	
			if(obj.ToString() == "ManualReflexDecayTestInfo")
			{
				ManualReflexDecayTestInfo mrdti = (ManualReflexDecayTestInfo)obj;
				hwMeas.SetPressureBeforeMeasuring = true;
				hwMeas.TestPressure = testSettings.TestPressure;
				if(mrdti.Description == "SetNewIntensity")
				{
					manualReflexLevel = mrdti.ReflexValue;
					hwMeas.AutomaticLevelSearch = false;
					hwMeas.Level = mrdti.ReflexValue;
				}
			}
		}
	}
}
