/*
 * Runs a reflex decay test as a series of hardware decay measurements, one per entry in the
 * settings' SubReflexSettingsList, with measurementCounter as the shared cursor into that list and
 * into the rows of the left and right reflex matrices (-1 while idle). RunTest moves to the next
 * entry marked AutoRun, prepares an empty data line for that row, configures the hardware through
 * InitMeasurement and then starts it, pauses for the user, or shows a level warning. The live
 * hardware callbacks append impedance, stimulus and decay data to the current row and forward it
 * to testObserver, and hwMeas_EndMeasurement decides whether the whole test or only a sub-test has
 * finished. SetTestSettings must come before SetTestData and before any run, since almost every
 * method reads testSettings and the matrices. A separate set of SyncData handlers fills the
 * matrices from measurements created in bulk by InitHardwareMeasurements, advancing the counter on
 * each end event instead of through RunTest.
 */
#region Namespaces

using System;
using System.Xml;
using System.Collections.Generic;

using ZALNERO.Common.Core.Defines;
using ZALNERO.Titan.Suite.Impedance.Defines;

using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpLicenseHolder;

using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

using ZALNERO.Common.Core.Logging;
using ZALNERO.Common.Core.Logging.Defines;

using ZALNERO.Common.XmlTools;

#endregion // Namespaces

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Describes a Reflex Decay test.
    /// </summary>
    public class ReflexDecayTest : Test, XmlInterface
    {
        /// <summary>
        /// Index of the current sub-reflex entry and matrix row; -1 means no measurement is in
        /// progress, and the live data handlers ignore samples while it is -1. RunTest increments
        /// it before searching, so a run from -1 begins at entry 0.
        /// </summary>
        private int measurementCounter = -1;
        /// <summary>
        /// Makes RunTest call testObserver.StartTest at most once per run; it is cleared when the
        /// test ends or is stopped, and RunManualTest sets it to true so the manual path never
        /// calls StartTest.
        /// </summary>
        private bool isStartCalled = false;
        /// <summary>
        /// True until the first reflex sample of a measurement arrives; that sample stores the
        /// stimulus level and pressure on the data line, and in the live path it also triggers
        /// DataReady.
        /// </summary>
        private bool isFirstTime = true;

        /// <summary>
        /// If auto search was stopped because the reflex level was too high.
        /// </summary>
        private bool isStoppedTooHigh;

        /// <summary>
        /// If auto search was stopped because the reflex level was not found.
        /// </summary>
        private bool isStoppedReflexLevelNotFound;

        /// <summary>
        /// Calls from hardware for every new measurement. StimulusLevel == Null when not measurement is running.
        /// </summary>
        public event NewLevelDelegate NewReflexPressureLevelEvent;

        /// <summary>
        /// Raised by InitMeasurement with the pressure chosen for the hardware, truncated to int;
        /// SetTestInfo replaces or removes its subscribers.
        /// </summary>
        public event StartLevelDelegate StartReflexPressureLevelEvent;

        /// <summary>
        /// Fixed stimulus level used when ManualIntensitySelection is on; it starts at 80 and is
        /// replaced by a "SetNewIntensity" SetManualTestInfo. ContinueTest compares it with
        /// ShowWarningLevel.
        /// </summary>
        private int manualReflexLevel = 80;

        /// <summary>
        /// Most recently created data line. ClearOnFirstRun creates one for every row, and RunTest
        /// then recreates the current row, so this refers to the current row's line;
        /// hwMeas_ReflexStart clears its result points when a new search starts.
        /// </summary>
        private ReflexDecayTestDataLine rtdl;
        private int controlIndexToClear = -1;

        /// <summary>
        /// Hardware decay measurement being configured and driven; the same object is also held in
        /// the inherited measurement field, which Run, Stop and RunTest use.
        /// InitHardwareMeasurements leaves it pointing at the last measurement it created.
        /// </summary>
        private IDecayMeasurement hwMeas;
        /// <summary>
        /// Set by SetTestSettings; it supplies the sub-reflex entries, duration, warning level and
        /// pressure read throughout.
        /// </summary>
        private ReflexDecaySettings testSettings;
        /// <summary>
        /// Per-ear matrices with one row per sub-reflex entry and a single column, set by
        /// SetTestData or SetTestDataFromActual; every data handler indexes them with
        /// measurementCounter and column 0.
        /// </summary>
        private ReflexMatrixData reflexMatrixDataLeft;
        private ReflexMatrixData reflexMatrixDataRight;
        private List<int> levelList;
        /// <summary>
        /// Number of sub-reflex entries captured in SetTestData; ClearOnFirstRun creates a blank
        /// line for each of these rows.
        /// </summary>
        int numberOfRow;

        /// <summary>
        /// Set when RunTest pauses (reflex not found, level too high, or manual dB selection);
        /// ContinueTest then checks manualReflexLevel against ShowWarningLevel once before
        /// starting, and clears the flag.
        /// </summary>
        private bool validateValueBeforeContinue = false;

        /// <summary>
        /// Creates the test and sets variables.
        /// </summary>
        public ReflexDecayTest()
            : base()
        {
            // testType is copied into every ReflexTestDataInfo sent to the observer.
            testType = TestType.REFLEX;
            levelList = new List<int>(5);
            isStartCalled = false;
        }

        /// <summary>
        /// Creates and wires a hardware measurement, then configures it. While measurementCounter
        /// is -1, InitMeasurement sets only the duration and the neutral pressure, because the
        /// per-entry settings need a valid index.
        /// </summary>
        public override void InitTest()
        {
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// Inits the actual measurement.
        /// </summary>
        private void InitMeasurement()
        {
            // Without a measurement object there is nothing to configure; CreateMeasurement leaves
            // hwMeas null when hardware is missing.
            if (hwMeas == null)
                return;

            // TestDuration is multiplied by 1000 for the hardware, the same scale that the sample
            // handlers compare times against; for example, a duration of 10 gives 10000.
            hwMeas.Duration = testSettings.TestDuration * 1000;
            if (earSide == EarSide.LEFT)
                hwMeas.TestPressure = LogicManager.Instance().NeutralTympLeft;
            else
                hwMeas.TestPressure = LogicManager.Instance().NeutralTympRight;

            // The per-entry settings are applied only for an index inside the list, so a call made
            // after a stop (counter -1) changes nothing further.
            if ((0 <= measurementCounter)
                && (measurementCounter < testSettings.SubReflexSettingsList.Count))
            {
                hwMeas.TympFrequency = 226; // Default 

                // Manual intensity selection sends one fixed level and turns off the search.
                // Otherwise the hardware searches upward from 80 to the ceiling computed below.
                if (testSettings.ManualIntensitySelection)
                {
                    hwMeas.AutomaticLevelSearch = false;
                    hwMeas.Level = manualReflexLevel;
                }
                else
                {
                    hwMeas.AutomaticLevelSearch = true;
                    hwMeas.StartSearchLevel = 80;

                    // Search ceiling: a ShowWarningLevel of 0 gives StopLevel - 10; a warning
                    // level at or below StopLevel gives warning - 15; a higher warning level gives
                    // StopLevel - 10 again. For example, with StopLevel 100: warning 0 gives 90,
                    // warning 95 gives 80, warning 105 gives 90.
                    if (testSettings.ShowWarningLevel == 0)
                    {
                        hwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[measurementCounter].StopLevel - 10;

                    }
                    else
                    {
                        if (testSettings.ShowWarningLevel <= testSettings.SubReflexSettingsList[measurementCounter].StopLevel)
                        {
                            hwMeas.MaxSearchLevel = testSettings.ShowWarningLevel - 15;
                        }
                        else
                        {
                            hwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[measurementCounter].StopLevel - 10;
                        }
                    }
                }

                // Both branches measure at a set pressure first. Manual mode uses the pressure in
                // the settings. Automatic mode uses the ear's neutral tympanometric pressure and
                // writes it back into testSettings.TestPressure, which the end and stop paths
                // later report through NewReflexPressureLevelEvent.
                if (isManualMode)
                {
                    hwMeas.SetPressureBeforeMeasuring = true;
                    hwMeas.TestPressure = testSettings.TestPressure;
                }
                else
                {
                    hwMeas.SetPressureBeforeMeasuring = true;
                    hwMeas.TestPressure = GetTestPressure();
                    testSettings.TestPressure = GetTestPressure();

                }

                // Output, stimulus frequency and stimulus type all come from the current
                // sub-reflex entry.
                hwMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Output);
                hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                hwMeas.StimulusType = ConvertStimulusTypeToHWEnum(false, testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                hwMeas.PressureCompensation = testSettings.NoPressureCompensation;

                hwMeas.AutomaticGainControl = testSettings.AGC;

                hwMeas.ForcedStart = ForcedStart;

                // Tells listeners which pressure this measurement will use before it starts.
                if (StartReflexPressureLevelEvent != null)
                    StartReflexPressureLevelEvent((int)hwMeas.TestPressure);
            }
        }

        /// <summary>
        /// Gets the tympanometry pressure based on ear side.
        /// </summary>
        public double GetTestPressure()
        {
            // Reads LogicManager on every call, so the value follows the latest neutral
            // tympanometry result for the current ear side.
            double tymp;

            if (earSide == EarSide.LEFT)
                tymp = LogicManager.Instance().NeutralTympLeft;
            else
                tymp = LogicManager.Instance().NeutralTympRight;
            return tymp;
        }



        /// <summary>
        /// Creates the actual measurement.
        /// </summary>
        private void CreateMeasurement()
        {
            // Returns without wiring anything when there is no hardware or when it cannot create a
            // decay measurement.
            if (hardware == null)
                return;

            hwMeas = hardware.CreateMeasurement<IDecayMeasurement>();

            if (hwMeas == null)
                return;

            // Adds hardware event functions.
            measurement = hwMeas;

            // Subscribes the live handlers for decay values, reflex samples, the start of a level
            // search and the end of the measurement; the sync path subscribes different handlers.
            hwMeas.NewMeasurement += new NewDecayMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.NewReflexMeasurement += new NewReflexMeasurementDelegate(hwMeas_NewReflexMeasurement);

            hwMeas.ReflexStart += new ReflexStartDelegate(hwMeas_ReflexStart);


            // Subscribed through the measurement reference, which is the same object as hwMeas.
            measurement.EndMeasurement += new EndMeasurementDelegate(hwMeas_EndMeasurement);
        }

        /// <summary>
        /// Forwards a pressure reading, truncated to int, to NewReflexPressureLevelEvent
        /// subscribers.
        /// </summary>
        private void hwMeas_ReflexPressureLevel(double pressureLevel)
        {
            if (NewReflexPressureLevelEvent != null)
                NewReflexPressureLevelEvent((int)pressureLevel);
        }

        /// <summary>
        /// Inits all hardware measurements - used when syncing test data
        /// </summary>
        /// <param name="createTestDataToSyncData">Creates test data.</param>
        /// <returns>List over Hardware measurements.</returns>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            // Creates one hardware measurement per sub-reflex entry, each wired to the SyncData
            // handlers instead of the live ones, and returns them in list order. The counter
            // starts at 0, so the first EndMeasurementFromSyncData moves the data to row 1.
            if (hardware == null)
                return null;

            measurementCounter = 0;
            List<IMeasurement> retMeasurements = new List<IMeasurement>();

            for (int i = 0; i < testSettings.SubReflexSettingsList.Count; i++)
            {
                IDecayMeasurement tmpHwMeas = hardware.CreateMeasurement<IDecayMeasurement>();
                // hwMeas ends up pointing at the last measurement created, and the sync reflex
                // handler reads its TestPressure for every row.
                hwMeas = tmpHwMeas;

                // Adds hardware event functions.
                tmpHwMeas.NewMeasurement += new NewDecayMeasurementDelegate(hwMeas_NewMeasurementFromSyncData);
                tmpHwMeas.NewReflexMeasurement += new NewReflexMeasurementDelegate(hwMeas_NewReflexMeasurementFromSyncData);
                tmpHwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);
                tmpHwMeas.ReflexStart += new ReflexStartDelegate(hwMeasurement_ReflexStart);

                tmpHwMeas.Duration = testSettings.TestDuration * 1000;
                tmpHwMeas.AutoStart = testSettings.AutoRun;
                tmpHwMeas.TympFrequency = 226; // Default

                // Unlike InitMeasurement, this sets AutoStart, never sets a pressure first, and
                // sets no Level or TestPressure.
                tmpHwMeas.AutomaticLevelSearch = !testSettings.ManualIntensitySelection;
                tmpHwMeas.SetPressureBeforeMeasuring = false;
                tmpHwMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[i].Output);
                tmpHwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[i].Stimulus);
                tmpHwMeas.StimulusType = ConvertStimulusTypeToHWEnum(false, testSettings.SubReflexSettingsList[i].Stimulus);
                tmpHwMeas.PressureCompensation = testSettings.NoPressureCompensation;
                tmpHwMeas.StartSearchLevel = 80;

                // The search ceiling follows the same rule as InitMeasurement, but it is set only
                // when no test data is being created for syncing. A nonzero warning level is also
                // passed on as SearchWarningLevel.
                if (!createTestDataToSyncData)
                {
                    if (testSettings.ShowWarningLevel == 0)
                    {
                        tmpHwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[i].StopLevel - 10;

                    }
                    else
                    {
                        if (testSettings.ShowWarningLevel <= testSettings.SubReflexSettingsList[i].StopLevel)
                        {
                            tmpHwMeas.MaxSearchLevel = testSettings.ShowWarningLevel - 15;
                        }
                        else
                        {
                            tmpHwMeas.MaxSearchLevel = testSettings.SubReflexSettingsList[i].StopLevel - 10;
                        }

                        tmpHwMeas.SearchWarningLevel = testSettings.ShowWarningLevel; // NOT SUPPORTED IN FIRMWARE
                    }
                }
                tmpHwMeas.AutomaticGainControl = testSettings.AGC;
                tmpHwMeas.DisplayOptions.DisplayPositive = testSettings.DisplayPositive;
                // DisplayAs_0_15 selects a maximum display scale of 0.15; otherwise the scale is
                // 0.25.
                if (testSettings.DisplayAs_0_15)
                {
                    tmpHwMeas.DisplayOptions.MaxScale = 0.15;
                }
                else
                {
                    tmpHwMeas.DisplayOptions.MaxScale = 0.25;
                }

                retMeasurements.Add(tmpHwMeas);
                isFirstTime = true;
            }
            // Returns null, not an empty list, when the settings hold no entries, matching the
            // result for missing hardware.
            if (retMeasurements.Count == 0)
                return null;

            return retMeasurements;
        }

        /// <summary>
        /// Handles the end of a live measurement. On success with the last entry finished (counter
        /// + 1 == Count), the counter is set to -1 before TestDone, so TestDone receives -1, and
        /// the settings pressure is reported. Other successes call SubTestDone without moving the
        /// counter, because RunTest increments it.
        /// </summary>
        private void hwMeas_EndMeasurement(int errorCode)
        {
            controlIndexToClear = -1;
            if (errorCode == (int)Errors.NO_ERROR)
            {
                if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
                {
                    measurementCounter = -1;
                    testObserver.TestDone(testIndex, measurementCounter);
                    isStartCalled = false;
                    if (NewReflexPressureLevelEvent != null && testSettings != null)
                        NewReflexPressureLevelEvent((int)testSettings.TestPressure);
                }
                else
                {
                    // In the manual test state the counter is decremented before TestDone, so a
                    // later RunTest increments back to the same entry; for example, 2 becomes 1,
                    // TestDone gets 1, and the next RunTest runs entry 2 again.
                    if (testState != TitanTestState.MANUAL_TEST)
                    {
                        testObserver.SubTestDone(measurementCounter);
                    }
                    else
                    {
                        measurementCounter--;
                        testObserver.TestDone(testIndex, measurementCounter);
                        if (NewReflexPressureLevelEvent != null && testSettings != null)
                            NewReflexPressureLevelEvent((int)testSettings.TestPressure);
                    }

                }
            }
            else if (errorCode == (int)Errors.ERROR_REFLEX_LEVEL_TOO_HIGH)
            {
                // Too-high and not-found stops set a flag and step the counter back one, while
                // SubTestDone still receives the original index. For example, 1 becomes 0 and
                // SubTestDone gets 1; the next RunTest returns to 1 and, seeing the flag, pauses
                // instead of measuring.
                isStoppedTooHigh = true;
                measurementCounter--;
                testObserver.SubTestDone(measurementCounter + 1);
            }
            else if (errorCode == (int)Errors.ERROR_REFLEX_LEVEL_NOT_FOUND)
            {
                isStoppedReflexLevelNotFound = true;
                measurementCounter--;
                testObserver.SubTestDone(measurementCounter + 1);
            }
            else
            {
                // Any other error code is reported only; the counter and the observer are left
                // unchanged.
                global::ImpCommon.MessageHandler.Instance().Report(errorCode, null);
            }
        }

        /// <summary>
        /// Called when a measurement Impedance result value is available.
        /// </summary>
        /// <param name="time"></param>
        /// <param name="impedance"></param>
        /// <param name="stimulusLevel"></param>
        /// <param name="pressureLevel"></param>
        private void hwMeas_NewReflexMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            // The pressure is forwarded even after a stop, before the idle check. Each sample is
            // then appended as (time, impedance) to the last data line of the current row for the
            // active ear and copied into the message for the control.
            NewReflexPressureLevelEvent?.Invoke((int)pressureLevel);

            if (measurementCounter == -1)
                return; // measurement has stopped

            ReflexTestDataInfo e = new ReflexTestDataInfo();
            e.Row = measurementCounter;
            e.Col = 0;
            e.TestType = testType;
            e.RtTestId = testIndex;
            e.Earside = earSide;


            // Set new measurement data
            if (EarSide == EarSide.LEFT)
            {
                ((ReflexDecayTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
            }
            else
            {
                ((ReflexDecayTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
            }

            // The message carries the same point as the stored result data.
            e.SetReflexXYPoint(time, impedance);

            // Create stimulus line

            if (time <= testSettings.TestDuration * 1000)
            {
                // Within the test duration, a zero-valued stimulus point is stored at each sample
                // time, which traces the stimulus line under the reflex curve.
                if (EarSide == EarSide.LEFT)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));

                }
                e.SetStimulusXYPoint(time, 0);
            }
            else // add stimulus end point now so that we can zoom on fewer measurements
            {
                // After the duration, the message always carries the end point (duration × 1000,
                // 0). The stored line gets that end point only for samples no more than 100 past
                // the end: with duration 10, a sample at 10050 adds (10000, 0), while a sample at
                // 10200 adds nothing.
                e.SetStimulusXYPoint(testSettings.TestDuration * 1000, 0);

                if (time <= testSettings.TestDuration * 1000 + 100)
                {
                    if (EarSide == EarSide.LEFT)
                    {
                        ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(testSettings.TestDuration * 1000, 0));
                    }
                    else
                    {
                        ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(testSettings.TestDuration * 1000, 0));
                    }
                }
            }

            // Only the first sample of a measurement stores the hardware's stimulus level and the
            // configured test pressure, both truncated to int, and calls DataReady; later samples
            // only append points.
            if (isFirstTime)
            {
                if (EarSide == EarSide.LEFT)
                {
                    ((ReflexDecayTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).Level = (int)stimulusLevel;
                    ((ReflexDecayTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).Pressure = (int)hwMeas.TestPressure;
                }
                else
                {
                    ((ReflexDecayTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).Level = (int)stimulusLevel;
                    ((ReflexDecayTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).Pressure = (int)hwMeas.TestPressure;
                }
                testObserver.DataReady(measurementCounter);
                isFirstTime = false;
            }

            if (testObserver != null)
            {
                testObserver.SendMessageToControl(e);
            }
        }

        /// <summary>
        /// Called when hardware searches for a new reflex peak.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="pressure"></param>
        private void hwMeas_ReflexStart(double level, double pressure)
        {
            // Sends the stimulus level to the control on every search step. The plot and the
            // current line's points are cleared only when no stop flag is pending; while either
            // flag is set, they stay until RunTest clears the flag.
            StimulusLevelMessage levelMessage = new StimulusLevelMessage();
            levelMessage.StimulusLevel = level;
            testObserver.SendMessageToControl(levelMessage);

            if (!isStoppedReflexLevelNotFound && !isStoppedTooHigh)
            {
                // Clears the information on the reflex plot.
                testObserver.ClearControl(testIndex, measurementCounter);

                if (rtdl != null)
                {
                    rtdl.ResultData.ClearResultData();
                }
            }
        }

        /// <summary>
        /// Called when a measurement Impedance result value is available.
        /// </summary>
        /// <param name="decay">0 means no decay. Positive value means that the level decays. </param>
        private void hwMeas_NewMeasurement(double decay)
        {
            // Each decay value overwrites the previous one on the current row's last line,
            // followed by a DataReady for that row.
            if (measurementCounter == -1)
                return; // measurement has stopped

            // Set new measurement data
            if (earSide == EarSide.LEFT)
                ((ReflexDecayTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).DecayValue = decay;
            else
                ((ReflexDecayTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).DecayValue = decay;


            testObserver.DataReady(measurementCounter);
        }

        /// <summary>
        /// Runs the next measurement. Sets the initial values.
        /// </summary>
        public override void RunTest()
        {
            // Advances the counter, then scans forward from there to the first entry marked
            // AutoRun and skips the others. If none remains, the test ends: with 3 entries, a
            // counter moving to 1, and entries 1 and 2 not AutoRun, TestDone gets 1 and the
            // counter becomes -1.
            measurementCounter++;
            controlIndexToClear = measurementCounter;

            bool foundAutoRun = false;
            // Runs before the AutoRun scan, so it fires only when the increment lands on index 0.
            ClearOnFirstRun();

            for (int i = measurementCounter; i < testSettings.SubReflexSettingsList.Count; i++)
            {
                if (testSettings.SubReflexSettingsList[i].AutoRun)
                {
                    measurementCounter = i;
                    foundAutoRun = true;
                    break;
                }
            }
            if (!foundAutoRun)
            {
                testObserver.TestDone(testIndex, measurementCounter);
                measurementCounter = -1;
                return;
            }
            isFirstTime = true;

            // A non-NORMAL output needs the contra reflex license. Without it, an error is
            // reported and the entry is not measured: at index 0 the whole test ends through
            // TestDone, at a middle index SubTestDone lets the sequence go on, and at the last
            // index TestDone ends it.
            if ((0 <= measurementCounter)
                && (measurementCounter < testSettings.SubReflexSettingsList.Count)
                && (testSettings.SubReflexSettingsList[measurementCounter].Output != Output.NORMAL)
                && !LicenseHolder.Instance().HasLicenseToReflexContra)
            {
                global::ImpCommon.Error err = new global::ImpCommon.Error();
                err.messagePriority = MessagePriority.NORMAL;
                err.errorCode = (int)Errors.NO_LICENSE;
                global::ImpCommon.MessageHandler.Instance().Report(err);

                if (measurementCounter == 0)
                {
                    testObserver.TestDone(testIndex, measurementCounter);
                }
                else
                {
                    if ((measurementCounter + 1 < testSettings.SubReflexSettingsList.Count))
                    {
                        testObserver.SubTestDone(measurementCounter);
                    }
                    else if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
                    {
                        testObserver.TestDone(testIndex, measurementCounter);
                    }
                }
                return;
            }

            // Replaces the row's data for this ear with a fresh empty line before any sample
            // arrives.
            AddNewReflexDecayTestDataLine(measurementCounter);

            // Start notifications are sent only when the hardware is idle and the test is not in
            // the manual test state; isStartCalled limits StartTest to the first entry of a run.
            if (measurement != null)
            {
                if (!measurement.Running && testState != TitanTestState.MANUAL_TEST)
                {
                    if (testObserver != null)
                    {
                        testObserver.SubTestStart(testIndex, measurementCounter);
                        if (!isStartCalled)
                        {
                            testObserver.StartTest(testIndex, measurementCounter);
                            isStartCalled = true;
                        }
                    }
                }
            }
            // The branches are checked in order: a pending not-found stop, a pending too-high
            // stop, manual dB selection, then automatic mode. The two stop branches pause without
            // calling InitMeasurement, and ContinueTest resumes after the user acts.
            if (isStoppedReflexLevelNotFound)
            {
                isStoppedReflexLevelNotFound = false;
                validateValueBeforeContinue = true;
                if (testObserver != null)
                    testObserver.DoPause(testIndex, measurementCounter, (int)PauseReason.REFLEX_LEVEL_NOT_FOUND);
            }
            else if (isStoppedTooHigh)
            {
                isStoppedTooHigh = false;
                validateValueBeforeContinue = true;
                if (testObserver != null)
                    testObserver.DoPause(testIndex, measurementCounter, (int)PauseReason.REFLEX_LEVEL_TOO_HIGH);
            }
            else if (testSettings.ManualIntensitySelection)
            {
                validateValueBeforeContinue = true;
                InitMeasurement();
                testObserver.DoPause(testIndex, measurementCounter, (int)PauseReason.DECIBEL_SELETION);
            }
            else // Automode
            {
                // Automatic mode asks LogicManager for a reflex already detected for this ear,
                // output and stimulus. When none exists (-1), the hardware starts its own level
                // search.
                InitMeasurement();

                int nextRef = LogicManager.Instance().GetDetectedReflex(earSide,
                    testSettings.SubReflexSettingsList[measurementCounter].Output,
                    testSettings.SubReflexSettingsList[measurementCounter].Stimulus,
                    TestStopCriteria.THREE_REFLEX_MAX,
                    5,
                    80);
                if (nextRef == -1)
                {
                    Run();
                }
                else
                {
                    // With a known reflex, the search is turned off and the level is set to that
                    // reflex plus 10, capped at 100. If that level reaches a nonzero warning
                    // level, a warning is shown instead of starting: a reflex of 85 gives 95, and
                    // a warning level of 90 then shows the warning with 95.
                    if (!testSettings.ManualIntensitySelection)
                    {
                        hwMeas.AutomaticLevelSearch = false;
                        SetNewReflexLevel(nextRef);
                    }
                    if (testSettings.ShowWarningLevel != 0 && testSettings.ShowWarningLevel <= hwMeas.Level)
                    {
                        testObserver.ShowWarning(measurementCounter, "", (int)hwMeas.Level);
                    }
                    else
                    {
                        Run();
                    }
                }
            }
        }

        /// <summary>
        /// Applies a level only for a valid entry. For example, a reflex of 85 gives a level of 95,
        /// and a reflex of 95 would give 105, so the level is capped at 100.
        /// </summary>
        private void SetNewReflexLevel(int reflexValue)
        {
            if ((0 <= measurementCounter) && (measurementCounter < testSettings.SubReflexSettingsList.Count))
            {
                int maxOutput = 100;
                if(reflexValue + 10 <= maxOutput)
                {
                    hwMeas.Level = reflexValue + 10;
                }
                else
                {
                    hwMeas.Level = maxOutput;
                }
            }
        }

        /// <summary>
        /// Adds empty data lines for all rows on the first measurement.
        /// </summary>
        private void ClearOnFirstRun()
        {
            // Runs only for the first entry of a non-manual run, blanking this ear's data in every
            // row before measuring starts. numberOfRow is 0 until SetTestData runs, in which case
            // nothing is created.
            if (measurementCounter.Equals(0) && !IsManualMode)
            {
                for (int i = 0; i < numberOfRow; i++)
                {
                    AddNewReflexDecayTestDataLine(i);
                }
            }
        }

        /// <summary>
        /// Replaces the data of the given row with a new, empty data line.
        /// </summary>
        /// <param name="row">Row in the reflex matrix.</param>
        private void AddNewReflexDecayTestDataLine(int row)
        {
            // Manual mode takes the pressure from the settings; otherwise the ear's neutral
            // pressure is used. Stimulus, output and the starting level of 80 are filled in only
            // for a row inside the sub-reflex list.
            rtdl = new ReflexDecayTestDataLine();
            rtdl.earSide = EarSide;
            if (isManualMode)
                rtdl.TestPressure = testSettings.TestPressure;
            else
                rtdl.TestPressure = GetTestPressure();

            if ((0 <= row) && (row < testSettings.SubReflexSettingsList.Count))
            {
                rtdl.Stimulus = testSettings.SubReflexSettingsList[row].Stimulus;
                rtdl.Output = testSettings.SubReflexSettingsList[row].Output;
                rtdl.Level = 80;
            }

            if (EarSide == EarSide.LEFT)
            {
                // ClearSideData removes this ear's existing lines in the cell before the new line
                // is added, so GetLastDataLine in the handlers returns this line. A clone of the
                // current settings is stored with the matrix each time a line is created.
                reflexMatrixDataLeft.GetTestData(row, 0).ClearSideData(EarSide);
                reflexMatrixDataLeft.GetTestData(row, 0).AddTestDataLine(rtdl);
                reflexMatrixDataLeft.SetTestSettings(testSettings.Clone());
            }
            else
            {
                reflexMatrixDataRight.GetTestData(row, 0).ClearSideData(EarSide);
                reflexMatrixDataRight.GetTestData(row, 0).AddTestDataLine(rtdl);
                reflexMatrixDataRight.SetTestSettings(testSettings.Clone());
            }
        }

        /// <summary>
        /// Runs the actual measurement.
        /// </summary>
        private void Run()
        {
            // Starts the current hardware measurement. Start failures are reported through
            // MessageHandler by exception type and are not rethrown, so the caller continues as if
            // Run returned normally.
            if (measurement != null)
            {
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException exc)
                {
                    global::ImpCommon.MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.str_MeasurementRunning, MessagePriority.NORMAL, exc);
                }
                catch (HardwareErrorException exc)
                {
                    global::ImpCommon.MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.str_HardwareError, MessagePriority.NORMAL, exc);
                }
                catch (CommandFailedException exc)
                {
                    // A CommandFailedException whose low 16 bits equal 8 is reported as an Error
                    // object, and the listed exact codes select specific Errors values. Other
                    // codes go out with the unknown-error text and the raw code.
                    if ((exc.ErrorCode & 0xffff) == 8)
                    {
                        global::ImpCommon.Error error1 = new global::ImpCommon.Error();
                        error1.exception = exc;
                        error1.messagePriority = MessagePriority.NORMAL;

                        if (exc.ErrorCode == 0x2020008)
                        {
                            error1.errorCode = (int)Errors.IPSI_ERROR;
                        }
                        else if (exc.ErrorCode == 0x2010008)
                        {
                            error1.errorCode = (int)Errors.IPSIF_ERROR;
                        }
                        else if (exc.ErrorCode == 0x1020004)
                        {
                            error1.errorCode = (int)Errors.TIMEOUT_ERROR;
                        }

                        global::ImpCommon.MessageHandler.Instance().Report(error1);
                    }
                    else
                    {
                        global::ImpCommon.MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.str_Unknow_Error, MessagePriority.NORMAL, exc, (int)exc.ErrorCode);
                    }
                }
                catch (NotSupportedByFirmwareException exc)
                {
                    global::ImpCommon.MessageHandler.Instance().Report(exc.RequiredVersion.ToString(), MessagePriority.NORMAL, exc, 500000);
                }
            }
        }

        /// <summary>
        /// Runs the manual test.
        /// </summary>
        public override void RunManualTest()
        {
            // Resets the counter to -1 so that the following RunTest starts at entry 0. A new
            // measurement is created and wired to the live handlers on every call. Because
            // isStartCalled is set to true, RunTest never calls StartTest on this path.
            measurementCounter = -1;

            if (hardware == null)
                return;

            hwMeas = hardware.CreateMeasurement<IDecayMeasurement>();

            // Adds hardware event functions.
            measurement = hwMeas;

            hwMeas.NewMeasurement += new NewDecayMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.NewReflexMeasurement += new NewReflexMeasurementDelegate(hwMeas_NewReflexMeasurement);
            hwMeas.ReflexStart += new ReflexStartDelegate(hwMeas_ReflexStart);
            measurement.EndMeasurement += new EndMeasurementDelegate(hwMeas_EndMeasurement);

            isStartCalled = true;
            hwMeas.SetPressureBeforeMeasuring = true;
            hwMeas.TestPressure = testSettings.TestPressure;
            hwMeas.ForcedStart = ForcedStart;

            RunTest();
        }

        /// <summary>
        /// Ends a manual test through the same path as Stop.
        /// </summary>
        public override void StopManualTest()
        {
            Stop();
        }

        /// <summary>
        /// Called when the test continues.
        /// </summary>
        public override void ContinueTest()
        {
            //if in manual mode, check if detected reflex level is <= ShowWarningLevel before continuing
            if (validateValueBeforeContinue)
            {
                // The flag is cleared first, so only the first continue after a flagged pause is
                // checked. With a nonzero warning level and manualReflexLevel at or above it (for
                // example 95 against 90), a warning is shown instead of starting. In every other
                // case the measurement starts.
                validateValueBeforeContinue = false;
                if (testSettings.ShowWarningLevel != 0)
                {
                    if (manualReflexLevel >= testSettings.ShowWarningLevel)
                    {
                        testObserver.ShowWarning(measurementCounter, "", manualReflexLevel);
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
            else
            {
                Run();
            }
        }

        /// <summary>
        /// Called when the test doesn't continue.
        /// </summary>
        public override void NotContinueTest(int subIndex)
        {
            // If the current entry is the last one, the counter becomes -1 and TestDone receives
            // -1; otherwise SubTestDone reports the current entry so the sequence can go on.
            if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
            {
                measurementCounter = -1;
                testObserver.TestDone(testIndex, measurementCounter);
            }
            else
            {
                testObserver.SubTestDone(measurementCounter);
            }
        }

        /// <summary>
        /// Stops the test.
        /// </summary>
        public override void Stop()
        {
            // Acts only on a running measurement: it stops the hardware, marks the test idle and
            // reports the settings pressure. If the measurement is not running, the counter keeps
            // its value.
            if (measurement != null)
            {
                if (measurement.Running)
                {
                    measurement.Stop();
                    measurementCounter = -1; // reset measurement index since no test going on
                    isStartCalled = false;
                    if (NewReflexPressureLevelEvent != null && testSettings != null)
                        NewReflexPressureLevelEvent((int)testSettings.TestPressure);
                }
            }
        }

        /// <summary>
        /// Sets test information.
        /// </summary>
        /// <param name="obj"></param>
        public override void SetManualTestInfo(object obj)
        {
            // The object is recognized by its ToString text before the cast; anything else is
            // ignored. hwMeas must already exist, so InitTest or RunManualTest has to run first.
            if (obj.ToString() != "ManualReflexDecayTestInfo")
            {
                return;
            }

            ManualReflexDecayTestInfo info = (ManualReflexDecayTestInfo)obj;

            // Every recognized call resets the hardware to measure at the settings pressure first,
            // whatever its description.
            hwMeas.SetPressureBeforeMeasuring = true;
            hwMeas.TestPressure = testSettings.TestPressure;

            if (info.Description == "SetNewIntensity")
            {
                // "SetNewIntensity" stores the level that ContinueTest later checks and fixes the
                // hardware at that level with no search.
                manualReflexLevel = info.ReflexValue;

                hwMeas.AutomaticLevelSearch = false;
                hwMeas.Level = info.ReflexValue;
            }
            else if (info.Description == "SettingsChanged")
            {
                // "SettingsChanged" updates the duration in both the settings and the hardware,
                // scaled by 1000, then notifies the observer for sub-index 0.
                testSettings.TestDuration = info.TestDuration;
                hwMeas.Duration = info.TestDuration * 1000;

                testObserver.SettingsChanged(testIndex, 0);
            }
        }

        public override string ToString()
        {
            return "ReflexDecay";
        }

        public override void SetTestSettings(TestSettings ts)
        {
            // The settings must be a ReflexDecaySettings; any other TestSettings type makes the
            // cast throw.
            testSettings = (ReflexDecaySettings)ts;
        }

        public override void EndOfSubTest(int testId)
        {
            // Each finished sub-test starts the next AutoRun entry through RunTest.
            RunTest();
        }

        public int GetReflexThreshold()
        {
            // Returns 0 while idle instead of indexing the list with -1.
            if (measurementCounter == -1)
            {
                // Should never happen
                return 0;
            }
            // Uses the same lookup arguments as RunTest, so it returns the detected reflex before
            // the +10 adjustment, or 0 when none was found.
            int nextRef = LogicManager.Instance().GetDetectedReflex(earSide,
                    testSettings.SubReflexSettingsList[measurementCounter].Output,
                    testSettings.SubReflexSettingsList[measurementCounter].Stimulus,
                TestStopCriteria.THREE_REFLEX_MAX,
                5,
                80);

            if (nextRef != -1)
            {
                return nextRef;
            }
            else
            {
                return 0;//if nothing found measure at 0
            }
        }

        #region Implementation of TestInterface

        /// <summary>
        /// Only an object whose ToString is "PressureTestInfo" and which is a PressureTestInfo is
        /// handled. "Add" clears both events and subscribes the info's delegates, so only one pair
        /// of listeners remains; any other description unsubscribes those delegates.
        /// </summary>
        public override void SetTestInfo(object obj)
        {
            if (obj.ToString() != "PressureTestInfo")
            {
                return;
            }

            if (obj is PressureTestInfo)
            {
                PressureTestInfo info = (PressureTestInfo)obj;

                if (info.TaskDescription == "Add")
                {
                    NewReflexPressureLevelEvent = null;
                    StartReflexPressureLevelEvent = null;

                    NewReflexPressureLevelEvent += info.NewLevelDe;
                    StartReflexPressureLevelEvent += info.StartLevelDe;
                }
                else
                {
                    if (NewReflexPressureLevelEvent != null)
                        NewReflexPressureLevelEvent -= info.NewLevelDe;

                    if (StartReflexPressureLevelEvent != null)
                        StartReflexPressureLevelEvent -= info.StartLevelDe;
                }
            }
        }

        public override void SetTestData(TestData td)
        {
            // td must be a ReflexTestData. Both ear matrices are initialized with one row per
            // sub-reflex entry and one column, and they are handed the settings object itself
            // rather than a clone.
            testData = td;
            numberOfRow = testSettings.SubReflexSettingsList.Count;

            //set the dimensions of the ReflexMatrix.
            ((ReflexTestData)testData).ReflexMatrixDataLeft.InitNewMatrix(numberOfRow, 1, TestType.REFLEX, EarSide.LEFT);
            ((ReflexTestData)testData).ReflexMatrixDataRight.InitNewMatrix(numberOfRow, 1, TestType.REFLEX, EarSide.RIGHT);

            reflexMatrixDataLeft = ((ReflexTestData)testData).ReflexMatrixDataLeft;
            reflexMatrixDataRight = ((ReflexTestData)testData).ReflexMatrixDataRight;

            reflexMatrixDataLeft.SetTestSettings(testSettings);
            reflexMatrixDataRight.SetTestSettings(testSettings);
        }

        public override void SetTestDataFromActual(TestData td)
        {
            // Takes over existing matrices as they are, without re-initializing them or setting
            // settings on them; numberOfRow still follows the current settings.
            testData = td;
            numberOfRow = testSettings.SubReflexSettingsList.Count;
            reflexMatrixDataLeft = ((ReflexTestData)testData).ReflexMatrixDataLeft;
            reflexMatrixDataRight = ((ReflexTestData)testData).ReflexMatrixDataRight;
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        public override string GetTestDuration(ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide side)
        {
            // The ear side is ignored; both sides report the same duration from the settings.
            return testSettings.TestDuration.ToString();
        }

        public void LoadFromXML(XmlElement element)
        {
            throw (new Exception("The method or operation is not implemented."));
        }

        public void SaveToXML(XmlElement parent)
        {
            throw (new Exception("The method or operation is not implemented."));
        }
        #endregion

        #region SyncData
        /// <summary>
        /// A failed sync measurement is reported and does not advance the row. A successful one
        /// moves to the next row and resets both first-sample flags; once the counter reaches Count
        /// (3 after three entries), the run is marked as not started.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != (int)Errors.NO_ERROR)
            {
                global::ImpCommon.MessageHandler.Instance().Report(errorCode, null);
                return;
            }
            measurementCounter++; // measureCounter used in hwMeas_NewMeasurementFromSyncData
            isFirstTime = true;    // reset value

            IsFirstTimeInNMFromSyncData = true;
            if (measurementCounter == testSettings.SubReflexSettingsList.Count)   // all tests are done
            {
                isStartCalled = false;
            }
        }

        /// <summary>
        /// Called when hardware calculates a new value.
        /// </summary>
        /// <param name="decay">0 means no decay. Positive value means that the level decays. </param>
        public void hwMeas_NewMeasurementFromSyncData(double decay)
        {
            // Set new measurement data
            if (earSide == EarSide.LEFT)
                ((ReflexDecayTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).DecayValue = decay;
            else
                ((ReflexDecayTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).DecayValue = decay;
        }
        /// <summary>
        /// Records the pressure reported at the start of the search as the line's test pressure;
        /// the level argument is not used.
        /// </summary>
        private void hwMeasurement_ReflexStart(double level, double pressure)
        {
            // Set new measurement data
            if (earSide == EarSide.LEFT)
                ((ReflexDecayTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).TestPressure = pressure;
            else
                ((ReflexDecayTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).TestPressure = pressure;
        }

        /// <summary>
        /// Fills the current row from sync data using the same point and stimulus-line rules as the
        /// live handler, but it sends no pressure event, no DataReady and no message to the
        /// control. A sample with impedance exactly 32700 is dropped before anything is stored.
        /// </summary>
        private void hwMeas_NewReflexMeasurementFromSyncData(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (impedance == 32700)
            {
                //Error found
                return;
            }

            // Set new measurement data
            if (EarSide == EarSide.LEFT)
            {
                ((ReflexDecayTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
            }
            else
            {
                ((ReflexDecayTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
            }

            // Create stimulus line
            if (time <= testSettings.TestDuration * 1000)
            {
                if (EarSide == EarSide.LEFT)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));

                }
            }
            else if (time <= testSettings.TestDuration * 1000 + 100)
            {
                if (EarSide == EarSide.LEFT)
                {
                    ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(testSettings.TestDuration * 1000, 0));
                }
                else
                {
                    ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(testSettings.TestDuration * 1000, 0));
                }
            }

            // The first sample of each row stores the stimulus level and the TestPressure of
            // hwMeas, which is the last measurement created by InitHardwareMeasurements.
            if (isFirstTime)
            {
                if (EarSide == EarSide.LEFT)
                {
                    ((ReflexDecayTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).Level = (int)stimulusLevel;
                    ((ReflexDecayTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).Pressure = (int)hwMeas.TestPressure;
                }
                else
                {
                    ((ReflexDecayTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).Level = (int)stimulusLevel;
                    ((ReflexDecayTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, 0).GetLastDataLine()).Pressure = (int)hwMeas.TestPressure;
                }
                isFirstTime = false;
            }

            ReflexTestDataInfo reflexTestDataInfo = new ReflexTestDataInfo();
            reflexTestDataInfo.Row = measurementCounter;
            reflexTestDataInfo.Col = 0;
            reflexTestDataInfo.TestType = testType;
            reflexTestDataInfo.RtTestId = testIndex;
            reflexTestDataInfo.Earside = earSide;
            reflexTestDataInfo.SetReflexXYPoint(time, impedance);
            reflexTestDataInfo.SetStimulusXYPoint(time, 0);
        }

        /// <summary>
        /// Switches the active ear and rewinds to row 0, then replaces every row's data for that
        /// ear with a blank line carrying the settings pressure and the entry's stimulus and
        /// output, but no level. The sync handlers write to these lines through GetLastDataLine, so
        /// this must run before sync data arrives.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            earSide = eSide;
            //insert empty place holders	
            measurementCounter = 0;
            for (int i = 0; i < testSettings.SubReflexSettingsList.Count; i++)
            {
                ReflexDecayTestDataLine editedRDL = new ReflexDecayTestDataLine();
                editedRDL.earSide = EarSide;
                editedRDL.TestPressure = testSettings.TestPressure;
                editedRDL.Stimulus = testSettings.SubReflexSettingsList[i].Stimulus;
                editedRDL.Output = testSettings.SubReflexSettingsList[i].Output;
                if (earSide == EarSide.LEFT)
                {
                    reflexMatrixDataLeft.GetTestData(i, 0).ClearSideData(EarSide);
                    reflexMatrixDataLeft.GetTestData(i, 0).AddTestDataLine(editedRDL);
                }
                else
                {
                    reflexMatrixDataRight.GetTestData(i, 0).ClearSideData(EarSide);
                    reflexMatrixDataRight.GetTestData(i, 0).AddTestDataLine(editedRDL);
                }
            }
        }
        #endregion
    }
}
