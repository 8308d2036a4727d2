using System;
using System.Windows.Forms;
using System.Collections.Generic;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.StandardCommunication;

using ImpCommon.Properties;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ReflexStartDelegate = ZALNERO.Common.GeneralHardware.Impedance.ReflexStartDelegate;
using EndOfSubReflexDelegate = ZALNERO.Common.GeneralHardware.Impedance.EndOfSubReflexDelegate;
using ImpCommon;
using ImpCommon.ModuleCommon.TestData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic {
    /// <summary>
    /// The wide band reflex test for the Titan.
    /// </summary>
    public class WideBandReflexTest : Test {

        /// <summary>
        /// The hardware measurement used by automatic and manual runs. CreateMeasurement replaces
        /// it, and so does every RunManualTest call. It is also stored in the base measurement
        /// field, so the Start, Stop and Running checks reach the same object through either name.
        /// </summary>
        private IWideBandReflexMeasurement hwMeas;
        /// <summary>
        /// Zero-based index of the sub-reflex row being measured, used both as the settings list
        /// index and as the matrix row. -1 means no row is active. RunTest increments it before
        /// searching, so -1 leads to row 0.
        /// </summary>
        private int measurementCounter = -1;
        /// <summary>
        /// Column levels of the result matrix. Each stimulus level reported by the hardware is
        /// turned into a column by IndexOf on this list, so a level that is not in the list gives
        /// -1.
        /// </summary>
        private List<int> levelList;
        private WideBandReflexSettings testSettings;
        /// <summary>
        /// Set once the observer has been sent StartTest for the current run, so later rows only
        /// get SubTestStart. It is cleared at test end, on Stop and when the ear side changes.
        /// </summary>
        private bool IsStartCalled;
        private WideBandReflexMatrixData reflexMatrixDataLeft;
        private WideBandReflexMatrixData reflexMatrixDataRight;
        private Output manualOut = Output.UnknownOutput;
        private Stimulus manualStim = Stimulus.UnknownStimulus;
        private EarSide manualEarSide = EarSide.Left;
        /// <summary>
        /// Data line of the manual cell. The manual signal and measurement handlers fill it
        /// directly instead of looking it up in the matrix.
        /// </summary>
        private WideBandReflexTestDataLine manualRTDL = null;
        /// <summary>
        /// Matrix shape: one row per sub-reflex setting and one column per levelList entry.
        /// SetTestData and SetTestDataFromActual recompute it.
        /// </summary>
        private int numberOfRow;
        private int numberOfCol;
        private int manualLevel;
        /// <summary>
        /// Per-ear settings, read for start level, stop level and AutoRun. SetTestSettings points
        /// both at the same object as testSettings, so until the public setters replace them, an
        /// edit through one is seen through all three.
        /// </summary>
        private WideBandReflexSettings leftTestSettings;
        private WideBandReflexSettings rightTestSettings;

        /// <summary>
        /// True until the first wave chunk of a sub-reflex has been sent, which lets the receiving
        /// control tell a new curve from a continuation. RunTest, RunManualTest, the
        /// end-of-sub-reflex handler and EndManualMeasurement set it back to true.
        /// </summary>
        private bool isFirstTime;

        /// <summary>
        /// Column of the cell receiving hardware data, taken from the last non-zero stimulus level
        /// the hardware reported. A level of zero leaves the previous column in place.
        /// </summary>
        private int ColIndex;
        /// <summary>
        /// Matrix cell picked for a manual run. Both must be non-negative before hwMeas_ReflexStart
        /// clears the control and the data.
        /// </summary>
        private int manualRow;
        private int manualCol;

        /// <summary>
        /// Copied into every full measurement message that reflexMeas_NewMeasurement sends to the
        /// observer.
        /// </summary>
        double biggestValueInTheCurve;

        public WideBandReflexTest()
            : base() {
            // The test type stamped on every message this class sends to the observer.
            testType = TestType.WBReflex;
            // The capacity is only an initial size; SetTestData clears and refills the list.
            levelList = new List<int>(5);
            IsStartCalled = false;
        }

        /// <summary>
        /// The measurement must be created first, because InitMeasurement returns at once while
        /// hwMeas is null. Configuration only happens if measurementCounter already points at a
        /// valid row.
        /// </summary>
        public override void InitTest() {
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// Copies the settings of the current row into hwMeas. Nothing happens when there is no
        /// measurement, or when measurementCounter is outside the row list, as with -1 before
        /// RunTest.
        /// </summary>
        private void InitMeasurement() {
            if (hwMeas == null)
                return;

            if ((measurementCounter >= 0) // zero based
                && (measurementCounter < testSettings.SubReflexSettingsList.Count)) {

                hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(
                    testSettings.SubReflexSettingsList[measurementCounter].Stimulus);

                // Start and stop levels come from the per-ear settings. Stimulus, output, growth
                // mode and level step come from testSettings.
                if (earSide == EarSide.Left) {
                    // In static mode both start and maximum are the start level and the step is
                    // zero, so only one level is configured. In growth mode the range runs from
                    // start to stop level in LevelIncrease steps; for example 70 to 90 by 5 covers
                    // 70, 75, 80, 85 and 90, the same levels SetTestData turns into columns.
                    if (testSettings.IsReflexGrowthMode == false) {
                        hwMeas.StartLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.LevelStep = 0;
                    }
                    else {
                        hwMeas.StartLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StopLevel;
                        hwMeas.LevelStep = testSettings.LevelIncrease;
                    }
                }
                else {
                    hwMeas.StartLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                    if (testSettings.IsReflexGrowthMode == false) {
                        hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.LevelStep = 0;
                    }
                    else {
                        hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StopLevel;
                        hwMeas.LevelStep = testSettings.LevelIncrease;
                    }
                }

                // The neutral tympanometric pressure of the active ear plus the configured offset,
                // clamped by GetTestPressure.
                hwMeas.Pressure = GetTestPressure();
                // The reflex type follows the growth-mode flag: Static for single-level rows,
                // Expansion for rows that step from start to stop level.
                if (testSettings.IsReflexGrowthMode == false) {
                    hwMeas.ReflexType = ZALNERO.Common.GeneralHardware.Impedance.WBT.ReflexType.Static;
                }
                else {
                    hwMeas.ReflexType = ZALNERO.Common.GeneralHardware.Impedance.WBT.ReflexType.Expansion;
                }
                hwMeas.Output = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Output); ;
                // Start mode and stop mode both follow the single stop criterion of the test.
                hwMeas.StartMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
                hwMeas.StopMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
                hwMeas.SignalType = ConvertStimulusTypeToWBRhwEnum(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);

                // The categories oneToTwo, twoToThree and threeToFour map to Age.Code0; every
                // other category maps to Code1.
                if (testSettings.AgeCategory == AgeCategory.oneToTwo || testSettings.AgeCategory == AgeCategory.twoToThree || testSettings.AgeCategory == AgeCategory.threeToFour)
                    hwMeas.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Code0;
                else
                    hwMeas.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Code1;
                // Written back into the settings, where PrepareSyncDataChangeSide later reads it
                // for every new data line.
                testSettings.TestPressure = GetTestPressure();

            }
        }

        /// <summary>
        /// Only the manual stop criterion gives StartStopMode.Manual; every other value gives
        /// Automatic.
        /// </summary>
        private StartStopMode ConvertStopModeHWEnum(StopCriteria scEnum) {

            if (scEnum == StopCriteria.TestStopCriteriaManual)
                return StartStopMode.Manual;
            else
                return StartStopMode.Automatic;

        }

        /// <summary>
        /// AcousticReflexThreshhold maps to Static. WBReflex, ManualReflex and any other test type
        /// map to Expansion.
        /// </summary>
        private ZALNERO.Common.GeneralHardware.Impedance.WBT.ReflexType ConvertReflexTestTypeToHW_WBR_Enum(ZALNERO.Titan.Suite.Impedance.Enums.TestType testType) {
            switch (testType) {
                case TestType.WBReflex:
                    return ReflexType.Expansion;

                case TestType.AcousticReflexThreshhold:
                    return ReflexType.Static;

                case TestType.ManualReflex:
                    return ReflexType.Expansion;
            }

            return ReflexType.Expansion;
        }

        /// <summary>
        /// Create measurement.
        /// </summary>
        private void CreateMeasurement() {

            // Without hardware, hwMeas is left unchanged and no handlers are attached.
            if (hardware == null)
                return;

            hwMeas = hardware.CreateMeasurement<IWideBandReflexMeasurement>();

            measurement = hwMeas;

            // The automatic handlers attached here return early when isManualMode is set.
            // hwMeas_ReflexStart is also attached by RunManualTest and handles both modes itself.
            hwMeas.NewMeasurement += new NewWideBandReflexMeasurement(reflexMeas_NewMeasurement);
            hwMeas.NewMeasuredSignal += new NewWideBandRefelxSignal(hwMeas_NewMeasuredSignal);
            hwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurement);
            hwMeas.NewReflexStart += new ReflexStartDelegate(hwMeas_ReflexStart);
            hwMeas.EndOfSubReflex += new EndOfSubReflexDelegate(hwMeas_EndOfSubReflex);

        }

        /// <summary>
        /// Receives one chunk of the running wave signal. The min and max arrays are appended to
        /// the current cell's last data line, and a copy of the whole curve so far goes to the
        /// observer.
        /// </summary>
        private void hwMeas_NewMeasuredSignal(
            int startTime,
            int endtime,
            double[] minimumSignalStrength,
            double[] maximumSignalStrength,
            int stimulusLevel) {

            if (isManualMode)
                return;

            // Maps the reported level to a column. For example, with levelList [70, 75, 80] a
            // level of 75 gives ColIndex 1, and a level of 0 keeps the previous column.
            if (stimulusLevel != 0)
                ColIndex = this.levelList.IndexOf(Convert.ToInt32(stimulusLevel));

            // The chunk's time window sets the x coordinates: samples start at startTime and are
            // spread evenly up to endtime.
            double MaxX = startTime;
            double MinX = endtime;
            double LocationOnX = startTime;
            double stepOnX = 1; // default
            double numOfPoints = minimumSignalStrength.Length;
            WideBandReflexTestDataLine rtdl = null;

            if (EarSide == EarSide.Left) {
                // The target cell is the current row and ColIndex in the matrix of the active ear.
                rtdl = (WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine();
            }
            else {
                rtdl = (WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine();
            }



            // An empty chunk, or a cell without a data line, stores and sends nothing.
            if ((numOfPoints == 0) || (rtdl == null))
                return;

            // Spreads the samples over the time window. For example, startTime 0, endtime 100 and
            // 50 samples give a step of 2 and x values 0, 2, … 98. Equal times keep the step at 1.
            if (((MinX - MaxX) != 0) && (numOfPoints != 0)) {
                stepOnX = (MinX - MaxX) / numOfPoints;
            }

            // Each sample adds two points at the same x, minimum first and then maximum, to the
            // curve later read by GetCopyOfWaveAcquisitionCurveMinimum, so 50 samples add 100
            // points.
            for (int i = 0; i < minimumSignalStrength.Length; i++) {
                rtdl.AddWaveAcquisitionCurveMinimum(new XYPoint(LocationOnX, minimumSignalStrength[i]));
                rtdl.AddWaveAcquisitionCurveMinimum(new XYPoint(LocationOnX, maximumSignalStrength[i]));
                LocationOnX += stepOnX;
            }

            WBReflexTestDataInfo wdi = new WBReflexTestDataInfo();
            wdi.Row = measurementCounter;
            wdi.Col = ColIndex;
            wdi.TestType = this.testType;
            wdi.RtTestId = testIndex;
            wdi.Earside = earSide;
            // Only the first chunk after a reset carries true. The flag is cleared right after it
            // is copied, so later chunks of the same sub-reflex carry false.
            wdi.IsFirstTime = isFirstTime;
            isFirstTime = false;
            wdi.IsWaveDataOnly = true;
            // The message carries the full curve gathered so far, not just this chunk, together
            // with the chunk's start and end time.
            wdi.SetWaveXYPoint(startTime, endtime, rtdl.GetCopyOfWaveAcquisitionCurveMinimum());


            if (testObserver != null)
                testObserver.SendMessageToControl(wdi);

        }
        /// <summary>
        /// Initializes the hardware measurements.
        /// </summary>
        /// <returns></returns>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData) {
            // Returns null when there is no hardware or no rows. Otherwise it returns one
            // configured measurement per sub-reflex row, in row order.
            if (hardware == null)
                return null;

            // Starts at 0 because the sync-data handlers write into row measurementCounter, and
            // EndMeasurementFromSyncData moves it forward one row per finished measurement.
            measurementCounter = 0; //zero based
            List<IMeasurement> measurementList = new List<IMeasurement>();
            var actualTestSettings = testSettings;

            for (int i = 0; i < actualTestSettings.SubReflexSettingsList.Count; i++) {

                IWideBandReflexMeasurement measurement = hardware.CreateMeasurement<IWideBandReflexMeasurement>();
                // These handlers only store data in the matrices and send nothing to the observer.
                measurement.NewMeasurement += new NewWideBandReflexMeasurement(reflexMeas_NewMeasurementFromSyncData);
                measurement.NewMeasuredSignal += new NewWideBandRefelxSignal(NewMeasuredSignalFromSyncData);
                measurement.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);
                measurement.NewReflexStart += new ReflexStartDelegate(ReflexStartFromSyncData);
                measurement.EndOfSubReflex += new EndOfSubReflexDelegate(EndOfSubReflexFromSyncData);

                measurement.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(actualTestSettings.SubReflexSettingsList[i].Stimulus);

                // because we only use one sub test.
                measurement.AutoStart = actualTestSettings.AutoRun;

                // Uses the same level rules as InitMeasurement: a single start level with step 0
                // in static mode, and start to stop level with LevelIncrease in growth mode.
                if (earSide == EarSide.Left) {
                    if (testSettings.IsReflexGrowthMode == false) {
                        measurement.StartLevel = leftTestSettings.SubReflexSettingsList[i].StartLevel;
                        measurement.MaxLevel = leftTestSettings.SubReflexSettingsList[i].StartLevel;
                        measurement.LevelStep = 0;
                    }
                    else {
                        measurement.StartLevel = leftTestSettings.SubReflexSettingsList[i].StartLevel;
                        measurement.MaxLevel = leftTestSettings.SubReflexSettingsList[i].StopLevel;
                        measurement.LevelStep = testSettings.LevelIncrease;
                    }
                }
                else {
                    {
                        measurement.StartLevel = rightTestSettings.SubReflexSettingsList[i].StartLevel;
                        if (testSettings.IsReflexGrowthMode == false) {
                            measurement.MaxLevel = rightTestSettings.SubReflexSettingsList[i].StartLevel;
                            measurement.LevelStep = 0;
                        }
                        else {
                            measurement.MaxLevel = rightTestSettings.SubReflexSettingsList[i].StopLevel; ;
                            measurement.LevelStep = testSettings.LevelIncrease;
                        }
                    }

                }

                // Reflex type follows the growth-mode flag, as in InitMeasurement.
                if (testSettings.IsReflexGrowthMode == false) {
                    measurement.ReflexType = ZALNERO.Common.GeneralHardware.Impedance.WBT.ReflexType.Static;
                }
                else {
                    measurement.ReflexType = ZALNERO.Common.GeneralHardware.Impedance.WBT.ReflexType.Expansion;
                }
                measurement.Output = ConvertOutputToHWEnum(actualTestSettings.SubReflexSettingsList[i].Output);
                measurement.StartMode = ConvertStopModeHWEnum(actualTestSettings.Stopcriteria);
                measurement.StopMode = ConvertStopModeHWEnum(actualTestSettings.Stopcriteria);
                measurement.SignalType = ConvertStimulusTypeToWBRhwEnum(actualTestSettings.SubReflexSettingsList[i].Stimulus);

                // Uses the same age mapping as InitMeasurement.
                if (testSettings.AgeCategory == AgeCategory.oneToTwo || testSettings.AgeCategory == AgeCategory.twoToThree || testSettings.AgeCategory == AgeCategory.threeToFour)
                    measurement.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Code0;
                else
                    measurement.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Code1;

                measurementList.Add(measurement);
            }

            // The list can only be empty when SubReflexSettingsList has no entries.
            if (measurementList.Count == 0)
                return null;

            return measurementList;
        }

        /// <summary>
        /// Called when the hardware starts a reflex level. In manual mode the manual cell in the
        /// manualEarSide matrix is cleared and given the pressure. In automatic mode the column is
        /// worked out from the level and the current row's cell is cleared the same way, so data
        /// from an earlier pass at that cell is not mixed with the new one.
        /// </summary>
        private void hwMeas_ReflexStart(double level, double pressure) {

            if (isManualMode == true) {
                if (testObserver != null && manualRow >= 0 && manualCol >= 0) {
                    testObserver.ClearControl(manualRow, manualCol);
                    if (manualEarSide == EarSide.Left) {
                        ((WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).ClearAllData();
                        ((WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).Pressure = pressure;
                    }
                    else {
                        ((WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).ClearAllData();
                        ((WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).Pressure = pressure;
                    }
                }
                return;
            }

            // The level is cast to int for the lookup, so 85.0 finds column 85; a level of 0 keeps
            // the previous ColIndex.
            if (level != 0)
                ColIndex = this.levelList.IndexOf((int)level);
            // A level missing from levelList gives ColIndex -1, and then no clearing takes place.
            if (this.testObserver != null && measurementCounter >= 0 && ColIndex >= 0) {
                this.testObserver.ClearControl(measurementCounter, ColIndex); // params: Row and ColIndex
                if (EarSide == EarSide.Left) {
                    ((WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ClearAllData();
                    ((WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).Pressure = pressure;
                }
                else {
                    ((WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ClearAllData();
                    ((WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).Pressure = pressure;
                }
            }
        }

        public override string ToString() {
            return "WideBandReflexTest";
        }

        /// <summary>
        /// The test ID is not used; RunTest moves on to the next AutoRun row after the current one.
        /// </summary>
        public override void EndOfSubTest(int testID) {
            RunTest();
        }

        /// <summary>
        /// Records the outcome of one sub-reflex on the current cell and sends it to the observer.
        /// Manual runs use hwMeas_EndOfManualSubReflex instead.
        /// </summary>
        private void hwMeas_EndOfSubReflex(bool reflexDetected, double meanOfArea, double deviation) {

            if (isManualMode == true)
                return;

            // Set so that the next wave chunk starts a new curve. The message built below also
            // carries true.
            isFirstTime = true;
            ReflexLabalMode rlm = ReflexLabalMode.Start;

            if (reflexDetected == false)
                rlm = ReflexLabalMode.Not_Detected;
            else {
                rlm = ReflexLabalMode.Detected;

                // A detected reflex is also registered with LogicManager, together with the ear,
                // output, stimulus, stop criterion, start level and step of the current row.
                DetectedReflexInfo info = new DetectedReflexInfo();
                info.EarSide = earSide;
                info.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                info.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                info.TestStopCriteria = testSettings.TestStopCriteria; // applies to whole test not just the sub test
                info.StartLevel = testSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                info.IncreaseLevel = testSettings.LevelIncrease;

                // DetectedReflexLevel keeps its default when ColIndex is outside levelList, for
                // example -1 after an unknown level.
                if ((ColIndex >= 0) && (ColIndex < levelList.Count))
                    info.DetectedReflexLevel = levelList[ColIndex];
                LogicManager.Instance().AddDetectedReflex(info);

            }


            // The label is stored on the last data line of the cell at the current row and
            // ColIndex.
            if (EarSide == EarSide.Left) {
                ((WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ReflexDetected = rlm;
            }
            else {
                ((WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ReflexDetected = rlm;
            }

            WBReflexTestDataInfo di = new WBReflexTestDataInfo();
            di.ReflexDetected = rlm;
            di.Row = measurementCounter;
            di.Col = ColIndex;
            di.TestType = testType;
            di.RtTestId = testIndex;
            di.Earside = earSide;
            di.IsFirstTime = isFirstTime;
            di.IsWaveDataOnly = false;

            if (testObserver != null)
                testObserver.SendMessageToControl(di);
        }

        /// <summary>
        /// Sent when a measurement has ended. Tells the observer
        /// that the test is done.
        /// </summary>
        /// <param name="errorCode"></param>
        public override void EndMeasurement(int errorCode) {

            // Automatic runs only; manual runs end through EndManualMeasurement.
            if (isManualMode == true)
                return;

            // A non-zero error code is reported and measurementCounter is left as it is, so no
            // further row is started from here.
            if (errorCode != 0) {
                MessageHandler.Instance().Report(errorCode);
                return;
            }

            // Last row finished. For example, with 3 rows and a counter of 2, 2 + 1 == 3. The
            // counter is reset to -1 before TestDone, so the observer receives -1.
            if ((measurementCounter + 1) == testSettings.SubReflexSettingsList.Count) {
                measurementCounter = -1;
                testObserver.TestDone(testIndex, measurementCounter);
                IsStartCalled = false;
                return;

            }

            // While the test is not stopped, the observer is told this row is done. The next row
            // starts when EndOfSubTest calls RunTest.
            if (testState != TitanTestState.STOP) {
                testObserver.SubTestDone(measurementCounter);
                return;
            }

            // Stopped test: the counter moves back one, so the increment at the next RunTest lands
            // on the same row again, for example 1 → 0 → 1.
            measurementCounter--;
        }

        /// <summary>
        /// Receives the full result for one level. Reflex samples over time go into the cell's
        /// ResultData and frequency/absorbance pairs into its frequency-domain curve; copies of
        /// both are then sent to the observer.
        /// </summary>
        private void reflexMeas_NewMeasurement(double[] frequencies,
            double[] absorbanceData,
            int startTime,
            int endTime,
            double[] reflexData,
            int stimulusLevel) {

            if (isManualMode == true)
                return;

            if (stimulusLevel != 0)
                ColIndex = this.levelList.IndexOf(Convert.ToInt32(stimulusLevel));

            double MaxX = startTime;
            double MinX = endTime;
            double LocationOnX = startTime;
            double stepOnX = 1; // default
            double numOfPoints = reflexData.Length;
            WideBandReflexTestDataLine rtdl = null;
            if (EarSide == EarSide.Left) {
                rtdl = (WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine();
            }
            else {
                rtdl = (WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine();
            }

            if ((numOfPoints == 0) || (rtdl == null))
                return;

            // Same x spacing rule as the wave handler: (endTime − startTime) divided by the sample
            // count, or 1 when the times are equal.
            if (((MinX - MaxX) != 0) && (numOfPoints != 0)) {
                stepOnX = (MinX - MaxX) / numOfPoints;
            }
            for (int i = 0; i < reflexData.Length; i++) {
                rtdl.ResultData.AddXYPoint(new XYPoint(LocationOnX, reflexData[i]));
                LocationOnX += stepOnX;
            }

            // add frequencies and absorbance data
            if (frequencies.Length == absorbanceData.Length) {
                // Pairs are only added when both arrays have the same length. With a mismatch this
                // update keeps the reflex data but no absorbance points.
                for (int i = 0; i < frequencies.Length; i++) {
                    rtdl.AddFrequencyDomainCurveXYPoint(new XYPoint(frequencies[i], absorbanceData[i]));
                }
            }

            WBReflexTestDataInfo wdi = new WBReflexTestDataInfo();
            wdi.Row = measurementCounter;
            wdi.Col = ColIndex;
            wdi.TestType = this.testType;
            wdi.RtTestId = testIndex;
            wdi.Earside = earSide;
            // Always marked as first time, unlike the wave-chunk messages.
            wdi.IsFirstTime = true;
            wdi.IsWaveDataOnly = false;
            wdi.SetReflexDataList(rtdl.ResultData.GetCopyOfDataList(true));
            wdi.SetFrequencyDataList(rtdl.GetCopyOfFrequencyDomainCurve());
            wdi.BiggestValueInTheCurve = this.biggestValueInTheCurve;

            if (testObserver != null)
                testObserver.SendMessageToControl(wdi);

        }

        /// <summary>
        /// The cast throws InvalidCastException for any other settings type. Both per-ear fields
        /// are then pointed at the same object.
        /// </summary>
        public override void SetTestSettings(TestSettings ts) {

            testSettings = (WideBandReflexSettings)ts;
            leftTestSettings = testSettings;
            rightTestSettings = testSettings;
        }

        public override TestSettings GetTestSettings() {
            return testSettings;
        }

        /// <summary>
        /// Returns the per-ear settings that supply that side's start level, stop level and
        /// AutoRun.
        /// </summary>
        public override TestSettings GetTestSettings(EarSide side) {
            if (side == EarSide.Left)
                return this.leftTestSettings;
            else
                return this.rightTestSettings;
        }

        /// <summary>
        /// Builds the level columns and rows from testSettings and reinitialises both matrices,
        /// which discards any results they held.
        /// </summary>
        public override void SetTestData(TestData td) {

            testData = td;
            testData.SetTestSettings(testSettings);
            numberOfCol = 0; // to recalculate in case test data was recalled from file.
            testData = td;
            List<Output> outputList = new List<Output>();
            List<Stimulus> stimulusList = new List<Stimulus>();

            // levelList is rebuilt from scratch, so columns from an earlier call do not remain.
            levelList.Clear();

            int minLevel = 50; // default - not used
            int MaxLevel = 100; // default - not used
            if (testSettings != null) {
                if (testSettings.SubReflexSettingsList.Count > 0) {
                    // Seeded from the first row so the scan below finds the lowest start level and
                    // highest stop level over all rows.
                    minLevel = testSettings.SubReflexSettingsList[0].StartLevel;
                    MaxLevel = testSettings.SubReflexSettingsList[0].StopLevel;
                }

                // Besides the level range, this collects one stimulus and one output per row, in
                // row order, for the matrix row headers.
                foreach (SubReflexSettings srSettings in testSettings.SubReflexSettingsList) {
                    if (minLevel > srSettings.StartLevel)
                        minLevel = srSettings.StartLevel;
                    if (MaxLevel < srSettings.StopLevel)
                        MaxLevel = srSettings.StopLevel;
                    stimulusList.Add(srSettings.Stimulus);
                    outputList.Add(srSettings.Output);
                }

                // Static mode uses one column per distinct start level, sorted. For example, start
                // levels 90, 80, 90 give [80, 90] and 2 columns.
                if (testSettings.IsReflexGrowthMode == false) {
                    foreach (SubReflexSettings srSettings in testSettings.SubReflexSettingsList) {
                        if (this.levelList.IndexOf(srSettings.StartLevel) == -1) {
                            numberOfCol++;
                            levelList.Add(srSettings.StartLevel);
                        }
                    }
                    levelList.Sort();
                }
                else {
                    // Only increments in static mode
                    for (int level = minLevel; level <= MaxLevel; level += testSettings.LevelIncrease) {
                        // Growth mode uses one column per step from the lowest start to the
                        // highest stop level. For example, rows 70–100 and 80–90 with
                        // LevelIncrease 5 give 70, 75, … 100, which is 7 columns; a stop level the
                        // step skips is not added, so 70 to 98 by 5 ends at 95. The loop depends
                        // on a positive LevelIncrease to advance.
                        numberOfCol++;
                        levelList.Add(level);
                    }
                }

                // One matrix row per sub-reflex setting.
                numberOfRow = testSettings.SubReflexSettingsList.Count;

                // Both matrices are built with the same levels, stimuli, outputs and this fixed
                // 226 Hz probe tone, so left and right have the same shape.
                ProbeToneFrequency overrideProbeToneFrequency = ProbeToneFrequency.HZFIXED226;

                ((WideBandReflexTestData)testData).ReflexMatrixDataLeft.InitNewMatrix(
                    numberOfRow, 
                    numberOfCol, 
                    levelList, 
                    stimulusList, 
                    outputList,
                    overrideProbeToneFrequency);

                ((WideBandReflexTestData)testData).ReflexMatrixDataRight.InitNewMatrix(
                    numberOfRow, 
                    numberOfCol, 
                    levelList, 
                    stimulusList, 
                    outputList,
                    overrideProbeToneFrequency);


                // The fields point at the matrices inside testData, so the event handlers write
                // straight into that test data.
                reflexMatrixDataLeft = ((WideBandReflexTestData)testData).ReflexMatrixDataLeft;
                reflexMatrixDataRight = ((WideBandReflexTestData)testData).ReflexMatrixDataRight;
                reflexMatrixDataLeft.SetTestSettings(testSettings);

                reflexMatrixDataRight.SetTestSettings(testSettings);

            }
        }

        /// <summary>
        /// Start of test.
        /// </summary>
        public override void RunTest() {

            measurementCounter++; // The far the test has run. Start at -1

            // Finds the first row at or after the incremented counter whose per-ear AutoRun is
            // set. For example, with AutoRun [false, true, true] a counter of -1 becomes 0, and
            // row 1 is chosen.
            bool isFound = false;

            if (EarSide == EarSide.Left) {
                for (int i = measurementCounter; i < leftTestSettings.SubReflexSettingsList.Count; i++) {
                    if (leftTestSettings.SubReflexSettingsList[i].AutoRun == true) {
                        measurementCounter = i;
                        isFound = true;
                        break;
                    }
                }
            }
            else {
                for (int i = measurementCounter; i < rightTestSettings.SubReflexSettingsList.Count; i++) {
                    if (rightTestSettings.SubReflexSettingsList[i].AutoRun == true) {
                        measurementCounter = i;
                        isFound = true;
                        break;
                    }
                }
            }

            // No AutoRun row is left. The observer receives the counter past the search, for
            // example 3 with 3 rows, and the counter is then reset to -1.
            if (isFound == false) {
                testObserver.TestDone(testIndex, measurementCounter);
                measurementCounter = -1;
                return;
            }

            // The first wave chunk of this row will be flagged as a new curve.
            isFirstTime = true;

            // With invalid levels, ValidateStartStopLevel has already reported an error. The
            // counter stays on this row and nothing is started.
            if (this.ValidateStartStopLevel() == false)
                return; // invalid start stop levels.

            // Configures hwMeas for the row just chosen. This must come after the counter is set.
            InitMeasurement();

            // Start measurement if not running and tests are running
            if (measurement != null && measurement.Running == false && testState != TitanTestState.STOP) {

                // Every column of the row gets a fresh data line. The previous last line is
                // cleared, the side's data is cleared, and the new line becomes the last line that
                // the event handlers fetch.
                for (int i = 0; i < this.numberOfCol; i++) {
                    WideBandReflexTestDataLine rtdl = new WideBandReflexTestDataLine();
                    rtdl.earSide = EarSide;

                    if (EarSide == EarSide.Left) {
                        rtdl.Level = levelList[i];
                        rtdl.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                        rtdl.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                        rtdl.Pressure = GetTestPressure();
                        ((WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, i).GetLastDataLine()).ClearAllData();
                        reflexMatrixDataLeft.GetTestData(measurementCounter, i).ClearSideData(EarSide);
                        reflexMatrixDataLeft.GetTestData(measurementCounter, i).AddTestDataLine(rtdl);
                    }
                    else {
                        rtdl.Level = levelList[i];
                        rtdl.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                        rtdl.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                        rtdl.Pressure = GetTestPressure();
                        ((WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, i).GetLastDataLine()).ClearAllData();
                        reflexMatrixDataRight.GetTestData(measurementCounter, i).ClearSideData(EarSide);
                        reflexMatrixDataRight.GetTestData(measurementCounter, i).AddTestDataLine(rtdl);
                    }

                }

                // SubTestStart is sent for every row; StartTest only for the first row of a run,
                // guarded by IsStartCalled.
                if (testObserver != null) {
                    testObserver.SubTestStart(testIndex, measurementCounter);
                    if (IsStartCalled == false) {
                        testObserver.StartTest(testIndex, measurementCounter);
                        IsStartCalled = true;
                    }
                }

                // Start failures are reported, not rethrown; the counter stays on the current row.
                try {
                    measurement.Start();
                }
                catch (MeasurementRunningException e) {
                    MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_MeasurementRunning, MessagePriority.High, e);
                }
                catch (HardwareErrorException e) {
                    MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_HardwareError, MessagePriority.High, e);
                }
                catch (CommandFailedException e) {

                    // For command 1796, three specific hardware error codes are translated into
                    // the codes 3, 4 and 900. Any other code under that command is reported with
                    // errorCode left at its default. Other commands report a generic message with
                    // the raw code cast to int.
                    if (e.Command == 1796) {
                        Error err = new Error();
                        err.exception = e;
                        err.messagePriority = MessagePriority.High;
                        if (e.ErrorCode == 33685512u) {
                            err.errorCode = 3;
                        }
                        else if (e.ErrorCode == 33619976u) {
                            err.errorCode = 4;
                        }
                        else if (e.ErrorCode == 16908292u) {
                            err.errorCode = 900;
                        }
                        MessageHandler.Instance().Report(err);
                    }
                    else
                        MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_Unknow_Error, MessagePriority.High, e, (int)e.ErrorCode);
                }

            }
        }
        /// <summary>
        /// Validate start and stop levels for sub test, pertains to automatic execution of sub tests by RunTest method.
        /// </summary>
        /// <returns></returns>
        private bool ValidateStartStopLevel() {
            // Checks the current row in a fixed order and reports the first failure through
            // SendError: contralateral license, start level above stop level, then the start and
            // the stop level each against StimulusDictionary.
            int startLevel = 0;
            int endLevel = 0;
            Output output = Impedance.Enums.Output.Ipsilateral;
            Stimulus stimulus = Stimulus.UnknownStimulus;

            //If called by accident the counter can be -1.
            if (measurementCounter < 0 ||
                measurementCounter >= testSettings.SubReflexSettingsList.Count)
                return false;

            startLevel = testSettings.SubReflexSettingsList[measurementCounter].StartLevel;
            endLevel = testSettings.SubReflexSettingsList[measurementCounter].StopLevel;
            output = testSettings.SubReflexSettingsList[measurementCounter].Output;
            stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;

            // Any output other than ipsilateral needs the contralateral reflex license.
            if (output != Output.Ipsilateral) {
                if (!LicenseHolder.Instance().HasLicenseToReflexContra)
                    return SendError(1003);
            }

            if (startLevel > endLevel)
                return SendError(1000);

            // An invalid start level gives code 4 for ipsilateral or 3 for contralateral when the
            // stimulus has a maximum level of 0 on that output; otherwise it gives 1000.
            if (StimulusDictionary.IsValidCombination(output, stimulus, startLevel) == false) {

                if (output == Output.Ipsilateral) {
                    if (StimulusDictionary.GetMaxIpsiLevel(stimulus) == 0)
                        return SendError(4);
                }
                else {
                    if (StimulusDictionary.GetMaxContraLevel(stimulus) == 0)
                        return SendError(3);
                }

                return SendError(1000);
            }
            // The same check is repeated for the stop level, so both ends of the range must be
            // valid combinations.
            if (StimulusDictionary.IsValidCombination(output, stimulus, endLevel) == false) {

                if (output == Output.Ipsilateral) {
                    if (StimulusDictionary.GetMaxIpsiLevel(stimulus) == 0)
                        return SendError(4);
                }
                else {
                    if (StimulusDictionary.GetMaxContraLevel(stimulus) == 0)
                        return SendError(3);
                }

                return SendError(1000);
            }

            return true;
        }

        /// <summary>
        /// Always returns false, so callers can report and fail in one statement.
        /// </summary>
        private bool SendError(int errorCode) {
            Error sessionLockError = new Error();
            sessionLockError.messagePriority = MessagePriority.High;
            sessionLockError.errorCode = errorCode;
            MessageHandler.Instance().Report(sessionLockError);
            return false;// error
        }

        /// <summary>
        /// Stop the measurement. This is used when the manual mode is used (OnOff) and for stopping all tests.
        /// </summary>
        public override void Stop() {
            // Only acts on a running measurement. When nothing is running, the counter and
            // IsStartCalled are left untouched.
            if (measurement != null && (measurement.Running == true)) {
                measurement.Stop();
                measurementCounter = -1;
                IsStartCalled = false;
            }
        }

        /// <summary>
        /// Used to stop the manual test and leave out the TestDone method
        /// </summary>
        public override void StopManualTest() {
            // Unlike Stop, this keeps measurementCounter and IsStartCalled as they are.
            if (measurement != null && (measurement.Running == true)) {
                measurement.Stop();
            }

        }

        //Make sure that the test's testIndex property is set before this method is called.
        public override void SetTestDataFromActual(TestData td) {
            // Computes the same levels and shape as SetTestData but reuses the matrices in td
            // without reinitialising them, so their stored results stay.
            numberOfCol = 0; // to recalculate in case test data was recalled from file.
            levelList.Clear();
            testData = td;
            List<Output> outputList = new List<Output>();
            List<Stimulus> stimulusList = new List<Stimulus>();

            int minLevel = 50; // default - not used
            int MaxLevel = 100; // default - not used
            if (testSettings != null) {
                if (testSettings.SubReflexSettingsList.Count > 0) {
                    minLevel = testSettings.SubReflexSettingsList[0].StartLevel;
                    MaxLevel = testSettings.SubReflexSettingsList[0].StopLevel;
                }

                foreach (SubReflexSettings srSettings in testSettings.SubReflexSettingsList) {
                    if (minLevel > srSettings.StartLevel)
                        minLevel = srSettings.StartLevel;
                    if (MaxLevel < srSettings.StopLevel)
                        MaxLevel = srSettings.StopLevel;
                    stimulusList.Add(srSettings.Stimulus);
                    outputList.Add(srSettings.Output);
                }

                if (testSettings.IsReflexGrowthMode == false) {
                    foreach (SubReflexSettings srSettings in testSettings.SubReflexSettingsList) {
                        if (this.levelList.IndexOf(srSettings.StartLevel) == -1) {
                            numberOfCol++;
                            levelList.Add(srSettings.StartLevel);
                        }
                    }
                    levelList.Sort();
                }
                else {
                    // Only increments in static mode
                    for (int level = minLevel; level <= MaxLevel; level += testSettings.LevelIncrease) {
                        numberOfCol++;
                        levelList.Add(level);
                    }
                }

                numberOfRow = testSettings.SubReflexSettingsList.Count;

                // The handlers write into td's matrices from here on.
                reflexMatrixDataLeft = ((WideBandReflexTestData)testData).ReflexMatrixDataLeft;
                reflexMatrixDataRight = ((WideBandReflexTestData)testData).ReflexMatrixDataRight;
            }
        }

        public override void SetManualTestInfo(object obj) {

            // Acts only on objects whose ToString gives "ManualReflexTestInfo". It then dispatches
            // on TaskDescriptions; tasks other than the two handled here are ignored.
            if (obj.ToString() != "ManualReflexTestInfo")
                return;

            ManualReflexTestInfo mfti = (ManualReflexTestInfo)obj;
            if (mfti.TaskDescriptions == "RunManual") {
                RunManualTest(mfti.Row, mfti.Col, mfti.Stim, mfti.ManualOutput, mfti.StartLevel, mfti.ManualEarSide);
                return;
            }
            if (mfti.TaskDescriptions == "ChangeLevel") {
                ChangeStartStopLevel(mfti);
            }
        }

        public override ZALNERO.Titan.Suite.Impedance.Enums.TestType GetTestSettingsType() {
            return testSettings.Testtype;
        }

        private void ChangeStartStopLevel(ManualReflexTestInfo mfti) {
            // Settings are not changed while the measurement runs.
            if (hwMeas != null && measurement.Running)
                return;

            if (mfti.ManualEarSide == EarSide.Left) {
                // The row is checked against the testSettings row count. An out-of-range row
                // changes nothing, but InitMeasurement still runs.
                if ((mfti.Row >= 0) && (mfti.Row < testSettings.SubReflexSettingsList.Count)) {
                    leftTestSettings.SubReflexSettingsList[mfti.Row].StartLevel = mfti.StartLevel;
                    leftTestSettings.SubReflexSettingsList[mfti.Row].StopLevel = mfti.StopLevel;
                    leftTestSettings.SubReflexSettingsList[mfti.Row].AutoRun = mfti.AutoRun;
                }
            }
            else {
                if ((mfti.Row >= 0) && (mfti.Row < testSettings.SubReflexSettingsList.Count)) {
                    rightTestSettings.SubReflexSettingsList[mfti.Row].StartLevel = mfti.StartLevel;
                    rightTestSettings.SubReflexSettingsList[mfti.Row].StopLevel = mfti.StopLevel;
                    rightTestSettings.SubReflexSettingsList[mfti.Row].AutoRun = mfti.AutoRun;

                }
            }

            // Reapplies the settings of the current row to hwMeas, so an edit to that row takes
            // effect on its next start. It does nothing while the counter is -1.
            InitMeasurement();

            
        }


        /// <summary>
        /// Neutral tympanometric pressure of the active ear plus PeakPressureOffset, clamped to
        /// −600..300. For example −20 + 50 = 30, 280 + 50 = 330 becomes 300, and −650 becomes −600.
        /// </summary>
        public double GetTestPressure() {

            double pres = 0;

            if (earSide == EarSide.Left) {

                pres = LogicManager.Instance().NeutralTympLeft + testSettings.WbreflexAdvancedSettings.PeakPressureOffset;
            }
            else {
                pres = LogicManager.Instance().NeutralTympRight + testSettings.WbreflexAdvancedSettings.PeakPressureOffset;
            }
            if (pres > 300)
                pres = 300;

            if (pres < -600)
                pres = -600;

            return pres;
        }

        // Used for manual test when changing the pressure field in the settings.
        public double GetTestPressureToManualTestOnly() {

            // Uses the stored TestPressure instead of the neutral pressure, with the same
            // −600..300 clamp.
            double pres = 0;

            pres = testSettings.TestPressure;
            if (pres > 300)
                pres = 300;

            if (pres < -600)
                pres = -600;

            return pres;
        }


        /// <summary>
        /// Measures one manually chosen cell at a single level, using its own set of handlers.
        /// </summary>
        public void RunManualTest(int row, int col, Stimulus stim, Output manualOutput, int startLevel, EarSide ManualEside) {

            // License checks come first. Failures report code 1001 or 1003 and nothing is started.
            if (LicenseHolder.Instance().HasLicense(TestType.WBReflex) == false) {
                Error err = new Error();
                err.messagePriority = MessagePriority.High;
                err.errorCode = 1001;
                MessageHandler.Instance().Report(err);
                return;
            }

            if (manualOutput != Output.Ipsilateral) {
                if (!LicenseHolder.Instance().HasLicenseToReflexContra) {
                    Error err = new Error();
                    err.messagePriority = MessagePriority.High;
                    err.errorCode = 1003;
                    MessageHandler.Instance().Report(err);
                    return;
                }
            }

            // If a measurement is already running, the call stops it in manual mode and returns,
            // so a second call ends a run instead of starting one.
            if (hwMeas != null && measurement.Running) {
                if (isManualMode == true)
                    measurement.Stop();
                return;
            }
            // From here on, only manual mode proceeds.
            if (isManualMode == false) return;

            if (hardware == null)
                return;

            // Each call creates a new measurement and attaches the manual handlers to it.
            hwMeas = hardware.CreateMeasurement<IWideBandReflexMeasurement>();

            measurement = hwMeas;


            hwMeas.NewMeasurement += new NewWideBandReflexMeasurement(hwMeas_ManualNewMeasurement);
            hwMeas.EndMeasurement += new EndMeasurementDelegate(EndManualMeasurement);
            hwMeas.NewMeasuredSignal += new NewWideBandRefelxSignal(hwMeas_ManualNewMeasuredSignal);
            hwMeas.NewReflexStart += new ReflexStartDelegate(hwMeas_ReflexStart);
            hwMeas.EndOfSubReflex += new EndOfSubReflexDelegate(hwMeas_EndOfManualSubReflex);


            // Stores the chosen cell and side, which the manual handlers use to address the matrix
            // and the messages.
            this.manualRow = row;
            this.manualCol = col;
            this.manualEarSide = ManualEside;
            this.manualOut = manualOutput;
            this.manualStim = stim;
            this.manualLevel = startLevel;
            this.IsStartCalled = true;


            // A single level: Static type with start level equal to maximum level.
            hwMeas.ReflexType = ZALNERO.Common.GeneralHardware.Impedance.WBT.ReflexType.Static;

            hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(stim);
            hwMeas.StartLevel = startLevel;
            hwMeas.MaxLevel = startLevel;
            hwMeas.LevelStep = 1;
            if (testSettings.AgeCategory == AgeCategory.oneToTwo || testSettings.AgeCategory == AgeCategory.twoToThree || testSettings.AgeCategory == AgeCategory.threeToFour)
                hwMeas.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Code0;
            else
                hwMeas.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Code1;

            hwMeas.Pressure = GetTestPressureToManualTestOnly();

            hwMeas.Output = ConvertOutputToHWEnum(manualOutput);

            hwMeas.StartMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
            hwMeas.StopMode = ConvertStopModeHWEnum(testSettings.Stopcriteria);
            hwMeas.SignalType = ConvertStimulusTypeToWBRhwEnum(stim);


            // The data line the manual handlers fill, with a fixed 226 Hz probe tone.
            manualRTDL = new WideBandReflexTestDataLine();
            manualRTDL.earSide = manualEarSide;
            manualRTDL.Level = startLevel;
            manualRTDL.Output = manualOutput;
            manualRTDL.Stimulus = stim;
            manualRTDL.Pressure = GetTestPressureToManualTestOnly();
            manualRTDL.ProbeToneFrequency = ProbeToneFrequency.HZFIXED226;

            // The matrix is taken from TestDataManager by testIndex, so testIndex must already be
            // set.
            WideBandReflexMatrixData reflex = null;
            if (manualEarSide == EarSide.Left)
                reflex = ((WideBandReflexTestData)TestDataManager.Instance().GetTestData(this.testIndex)).ReflexMatrixDataLeft;
            else
                reflex = ((WideBandReflexTestData)TestDataManager.Instance().GetTestData(this.testIndex)).ReflexMatrixDataRight;

            // The cell's data is cleared and manualRTDL becomes its only line. If there is no cell
            // at that row and column, manualRTDL still collects data but is not stored in the
            // matrix.
            if (reflex.GetTestData(manualRow, manualCol) != null) {
                reflex.GetTestData(manualRow, manualCol).ClearAll();
                reflex.GetTestData(manualRow, manualCol).AddTestDataLine(manualRTDL);
            }



            isFirstTime = true;

            // Start errors are handled with the same mapping as in RunTest.
            if (measurement != null && measurement.Running == false) {
                try {
                    measurement.Start();
                }
                catch (MeasurementRunningException e) {
                    MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_MeasurementRunning, MessagePriority.High, e);
                }
                catch (HardwareErrorException e) {
                    MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_HardwareError, MessagePriority.High, e);
                }
                catch (CommandFailedException e) {
                    if (e.Command == 1796) {
                        Error err = new Error();
                        err.exception = e;
                        err.messagePriority = MessagePriority.High;
                        if (e.ErrorCode == 33685512u) {
                            err.errorCode = 3;
                        }
                        else if (e.ErrorCode == 33619976u) {
                            err.errorCode = 4;
                        }
                        else if (e.ErrorCode == 16908292u) {
                            err.errorCode = 900;
                        }
                        MessageHandler.Instance().Report(err);
                    }
                    else
                        MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_Unknow_Error, MessagePriority.High, e, (int)e.ErrorCode);
                }

            }


        }



        /// <summary>
        /// Manual wave chunks go straight into manualRTDL. The message row is manualRow, while the
        /// column comes from the reported level through levelList.
        /// </summary>
        private void hwMeas_ManualNewMeasuredSignal(int startTime, int endtime, double[] minimumSignalStrength, double[] maximumSignalStrength, int stimulusLevel) {

            if (isManualMode == false)
                return;

            if (stimulusLevel != 0)
                ColIndex = this.levelList.IndexOf(Convert.ToInt32(stimulusLevel));

            double MaxX = startTime;
            double MinX = endtime;
            double LocationOnX = startTime;
            double stepOnX = 1; // default
            double numOfPoints = minimumSignalStrength.Length;

            // An empty chunk, or no manual line prepared, stores and sends nothing.
            if ((numOfPoints == 0) || (manualRTDL == null))
                return;

            if (((MinX - MaxX) != 0) && (numOfPoints != 0)) {
                stepOnX = (MinX - MaxX) / numOfPoints;
            }

            // As in the automatic handler, each sample adds a minimum point and a maximum point at
            // the same x.
            for (int i = 0; i < minimumSignalStrength.Length; i++) {
                manualRTDL.AddWaveAcquisitionCurveMinimum(new XYPoint(LocationOnX, minimumSignalStrength[i]));
                manualRTDL.AddWaveAcquisitionCurveMinimum(new XYPoint(LocationOnX, maximumSignalStrength[i]));
                LocationOnX += stepOnX;
            }

            WBReflexTestDataInfo wdi = new WBReflexTestDataInfo();
            wdi.Row = manualRow;
            wdi.Col = ColIndex;
            wdi.TestType = this.testType;
            wdi.RtTestId = testIndex;
            wdi.Earside = manualEarSide;
            wdi.IsFirstTime = isFirstTime;
            isFirstTime = false;
            wdi.IsWaveDataOnly = true;
            wdi.SetWaveXYPoint(startTime, endtime, manualRTDL.GetCopyOfWaveAcquisitionCurveMinimum());

            if (testObserver != null)
                testObserver.SendMessageToControl(wdi);

        }

        /// <summary>
        /// Manual full result, stored in manualRTDL. The message is addressed by manualRow and
        /// manualCol, without a level lookup.
        /// </summary>
        private void hwMeas_ManualNewMeasurement(double[] frequencies, double[] absorbanceData, int startTime, int endTime, double[] reflexData, int stimulusLevel) {

            if (isManualMode == false)
                return;

            double MaxX = startTime;
            double MinX = endTime;
            double LocationOnX = startTime;
            double stepOnX = 1; // default
            double numOfPoints = reflexData.Length;

            if ((numOfPoints == 0) || (manualRTDL == null))
                return;

            if (((MinX - MaxX) != 0) && (numOfPoints != 0)) {
                stepOnX = (MinX - MaxX) / numOfPoints;
            }

            for (int i = 0; i < reflexData.Length; i++) {
                manualRTDL.ResultData.AddXYPoint(new XYPoint(LocationOnX, reflexData[i]));
                LocationOnX += stepOnX;
            }

            // add frequencies and absorbance data
            if (frequencies.Length == absorbanceData.Length) {
                for (int i = 0; i < frequencies.Length; i++) {
                    manualRTDL.AddFrequencyDomainCurveXYPoint(new XYPoint(frequencies[i], absorbanceData[i]));
                }
            }


            WBReflexTestDataInfo wdi = new WBReflexTestDataInfo();
            wdi.Row = manualRow;
            wdi.Col = manualCol;
            wdi.TestType = this.testType;
            wdi.RtTestId = testIndex;
            wdi.Earside = manualEarSide;
            wdi.IsFirstTime = true;
            wdi.IsWaveDataOnly = false;
            wdi.SetReflexDataList(manualRTDL.ResultData.GetCopyOfDataList(true));
            wdi.SetFrequencyDataList(manualRTDL.GetCopyOfFrequencyDomainCurve());

            if (testObserver != null)
                testObserver.SendMessageToControl(wdi);

        }

        /// <summary>
        /// In manual mode this clears the control and the last data line of the manual cell,
        /// choosing the matrix by EarSide.
        /// </summary>
        private void hwMeas_ManualReflexStart(double level) {

            if (isManualMode == false)
                return;

            if (this.testObserver != null && manualRow >= 0 && manualCol >= 0) {
                this.testObserver.ClearControl(manualRow, manualCol);
                if (EarSide == EarSide.Left) {
                    ((WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).ClearAllData();
                }
                else {
                    ((WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).ClearAllData();
                }
            }
        }

        /// <summary>
        /// Labels the manual cell with the outcome, sends it, then reports the test done with
        /// sub-test 0, so one outcome ends the manual run.
        /// </summary>
        private void hwMeas_EndOfManualSubReflex(bool reflexDetected, double meanOfArea, double deviation) {

            if (isManualMode == false)
                return;

            ReflexLabalMode rlm = ReflexLabalMode.Start;

            if (reflexDetected == false)
                rlm = ReflexLabalMode.Not_Detected;
            else {
                rlm = ReflexLabalMode.Detected;
            }

            if (manualEarSide == EarSide.Left) {
                ((WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).ReflexDetected = rlm;
            }
            else {
                ((WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).ReflexDetected = rlm;
            }

            WBReflexTestDataInfo di = new WBReflexTestDataInfo();
            di.ReflexDetected = rlm;
            di.Earside = manualEarSide;
            di.Row = manualRow;
            di.Col = manualCol;
            di.TestType = testType;
            di.RtTestId = testIndex;
            // Carries the flag as the wave handler left it, normally false after the first chunk.
            di.IsFirstTime = isFirstTime;
            if (testObserver != null) {
                testObserver.SendMessageToControl(di);
                testObserver.TestDone(testIndex, 0);
            }
        }

        /// <summary>
        /// Sent when a measurement has ended. Tells the observer
        /// that the test is done.
        /// </summary>
        /// <param name="errorCode"></param>
        public void EndManualMeasurement(int errorCode) {

            // Manual runs only. A non-zero error code is reported and nothing else happens.
            if (isManualMode == false)
                return;

            if (errorCode != 0) {
                MessageHandler.Instance().Report(errorCode);
                return;
            }

            // -2 cannot be confused with a row index, which is never negative. isFirstTime is
            // reset for the next manual run.
            if (testObserver != null) {
                testObserver.SubTestDone(-2); // manual part 4
                isFirstTime = true;
            }
        }


        /// <summary>
        /// Replacing either settings object ends its sharing with testSettings. From then on, level
        /// edits through ChangeStartStopLevel affect only that side.
        /// </summary>
        public WideBandReflexSettings LeftTestSettings {
            get { return this.leftTestSettings; }
            set { this.leftTestSettings = value; }
        }
        public WideBandReflexSettings RightTestSettings {
            get { return this.rightTestSettings; }
            set { this.rightTestSettings = value; }
        }



        /// <summary>
        /// Setting the side restarts the sequence: counter -1 and IsStartCalled cleared, so the
        /// next RunTest starts at the first AutoRun row and sends StartTest again. Reading the side
        /// is protected.
        /// </summary>
        public override EarSide EarSide {
            set {
                base.EarSide = value;
                this.IsStartCalled = false;
                measurementCounter = -1;
            }
            protected get {
                return base.EarSide;
            }
        }

        /// <summary>
        /// Sync replay: each finished measurement moves the counter to the next row, while an error
        /// code leaves it in place. Reaching the row count marks the run as ended.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode) {
            if (errorCode != 0) {
                MessageHandler.Instance().Report(errorCode);
                return;
            }

            this.measurementCounter++;
            this.IsFirstTimeInNMFromSyncData = true;

            // end of all.
            if (this.measurementCounter == this.testSettings.SubReflexSettingsList.Count) {
                this.IsStartCalled = false;
                return;
            }       
        }
        /// <summary>
        /// Same storage as hwMeas_NewMeasuredSignal, but nothing is sent to the observer.
        /// </summary>
        private void NewMeasuredSignalFromSyncData(
            int startTime,
            int endtime,
            double[] minimumSignalStrength,
            double[] maximumSignalStrength,
            int stimulusLevel) {

            if (isManualMode)
                return;

            if (stimulusLevel != 0)
                ColIndex = this.levelList.IndexOf(Convert.ToInt32(stimulusLevel));

            double MaxX = startTime;
            double MinX = endtime;
            double LocationOnX = startTime;
            double stepOnX = 1; // default
            double numOfPoints = minimumSignalStrength.Length;
            WideBandReflexTestDataLine rtdl = null;

            if (EarSide == EarSide.Left) {
                rtdl = (WideBandReflexTestDataLine)this.reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine();
            }
            else {
                rtdl = (WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine();
            }



            if ((numOfPoints == 0) || (rtdl == null))
                return;

            if (((MinX - MaxX) != 0) && (numOfPoints != 0)) {
                stepOnX = (MinX - MaxX) / numOfPoints;
            }

            for (int i = 0; i < minimumSignalStrength.Length; i++) {
                rtdl.AddWaveAcquisitionCurveMinimum(new XYPoint(LocationOnX, minimumSignalStrength[i]));
                rtdl.AddWaveAcquisitionCurveMinimum(new XYPoint(LocationOnX, maximumSignalStrength[i]));
                LocationOnX += stepOnX;
            }
        }

        /// <summary>
        /// A counter of -1, as left by PrepareSyncDataChangeSide, is treated as row 0. The column
        /// is local: a level of 0 gives column 0 rather than the previous column, and an unknown
        /// level (-1) stores nothing.
        /// </summary>
        private void ReflexStartFromSyncData(double level, double pressure) {
            if (measurementCounter == -1)
                measurementCounter = 0;

            int col_Index = 0;
            if (level != 0)
                col_Index = this.levelList.IndexOf((int)level);

            if (col_Index != -1) {
                // Set the pressure for reflex points.
                if (this.EarSide == EarSide.Left) {
                    ((WideBandReflexTestDataLine)this.reflexMatrixDataLeft.GetTestData(measurementCounter, col_Index).GetLastDataLine()).Pressure = pressure;
                }
                else {
                    ((WideBandReflexTestDataLine)this.reflexMatrixDataRight.GetTestData(measurementCounter, col_Index).GetLastDataLine()).Pressure = pressure;
                }
            }
        }

        /// <summary>
        /// Stores the outcome label on the cell at the current row and ColIndex, treating a counter
        /// of -1 as row 0.
        /// </summary>
        private void EndOfSubReflexFromSyncData(bool reflexDetected, double meanOfArea, double deviation) {
            ReflexLabalMode lastReflexLabel = ReflexLabalMode.Start;

            if (measurementCounter == -1)
                measurementCounter = 0;

            if (reflexDetected == false)
                lastReflexLabel = ReflexLabalMode.Not_Detected;
            else {
                lastReflexLabel = ReflexLabalMode.Detected;
            }

            if (EarSide == EarSide.Left) {
                ((WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ReflexDetected = lastReflexLabel;
            }
            else {
                ((WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine()).ReflexDetected = lastReflexLabel;
            }
        }

        /// <summary>
        /// Same storage as reflexMeas_NewMeasurement, including the equal-length rule for
        /// absorbance, with a counter of -1 treated as row 0 and no message sent.
        /// </summary>
        private void reflexMeas_NewMeasurementFromSyncData(double[] frequencies,
          double[] absorbanceData,
          int startTime,
          int endTime,
          double[] reflexData,
          int stimulusLevel) {

            if (measurementCounter == -1)
                measurementCounter = 0;

            if (stimulusLevel != 0)
                ColIndex = this.levelList.IndexOf(Convert.ToInt32(stimulusLevel));

            double MaxX = startTime;
            double MinX = endTime;
            double LocationOnX = startTime;
            double stepOnX = 1; // default
            double numOfPoints = reflexData.Length;
            WideBandReflexTestDataLine rtdl = null;
            if (EarSide == EarSide.Left) {
                rtdl = (WideBandReflexTestDataLine)reflexMatrixDataLeft.GetTestData(measurementCounter, ColIndex).GetLastDataLine();
            }
            else {
                rtdl = (WideBandReflexTestDataLine)reflexMatrixDataRight.GetTestData(measurementCounter, ColIndex).GetLastDataLine();
            }

            if ((numOfPoints == 0) || (rtdl == null))
                return;

            if (((MinX - MaxX) != 0) && (numOfPoints != 0)) {
                stepOnX = (MinX - MaxX) / numOfPoints;
            }
            for (int i = 0; i < reflexData.Length; i++) {
                rtdl.ResultData.AddXYPoint(new XYPoint(LocationOnX, reflexData[i]));
                LocationOnX += stepOnX;
            }

            // add frequencies and absorbance data
            if (frequencies.Length == absorbanceData.Length) {
                for (int i = 0; i < frequencies.Length; i++) {
                    rtdl.AddFrequencyDomainCurveXYPoint(new XYPoint(frequencies[i], absorbanceData[i]));
                }
            }
        }
        /// <summary>
        /// Prepares replay for one side. It assigns the side field directly, so the EarSide setter
        /// does not run and IsStartCalled stays as it is. It resets the counter and gives every
        /// cell a fresh data line. levelList, numberOfCol and the matrices must already be set by
        /// SetTestData or SetTestDataFromActual.
        /// </summary>
        public override void PrepareSyncDataChangeSide(ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide eSide) {
            earSide = eSide;
            this.measurementCounter = -1;

            for (int j = 0; j < testSettings.SubReflexSettingsList.Count; j++) {
                for (int i = 0; i < numberOfCol; i++) {
                    WideBandReflexTestDataLine rtdl = new WideBandReflexTestDataLine();
                    rtdl.earSide = EarSide;

                    if (earSide == EarSide.Left) {
                        rtdl.Level = levelList[i];
                        rtdl.Output = testSettings.SubReflexSettingsList[j].Output;
                        rtdl.Stimulus = testSettings.SubReflexSettingsList[j].Stimulus;
                        rtdl.ProbeToneFrequency = ProbeToneFrequency.HZFIXED226;
                        // Uses the pressure InitMeasurement last stored in TestPressure.
                        rtdl.Pressure = testSettings.TestPressure;

                        reflexMatrixDataLeft.GetTestData(j, i).ClearSideData(EarSide);
                        reflexMatrixDataLeft.GetTestData(j, i).AddTestDataLine(rtdl);

                    }
                    else {
                        rtdl.Level = levelList[i];
                        rtdl.Output = testSettings.SubReflexSettingsList[j].Output;
                        rtdl.Stimulus = testSettings.SubReflexSettingsList[j].Stimulus;
                        rtdl.ProbeToneFrequency = ProbeToneFrequency.HZFIXED226;
                        rtdl.Pressure = testSettings.TestPressure;


                        reflexMatrixDataRight.GetTestData(j, i).ClearSideData(EarSide);
                        reflexMatrixDataRight.GetTestData(j, i).AddTestDataLine(rtdl);
                    }
                }
            }
        }
    }
}
