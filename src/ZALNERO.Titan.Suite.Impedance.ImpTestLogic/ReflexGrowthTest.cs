/*
 * Runs an acoustic reflex sweep. Each sub-reflex settings row gets an IReflexMeasurement that is
 * set up from per-ear StandardReflexSettings, and the streamed impedance samples and reflex
 * results go into a left or right ReflexMatrixData grid, with rows for settings rows and columns
 * for stimulus levels. SetTestSettings must run before SetTestData, which builds levelList and the
 * grids that every handler indexes by measurementCounter and a column found through
 * levelList.IndexOf. In automatic mode, RunTest moves measurementCounter to the next AutoRun row,
 * validates and starts it, and EndOfSubTest calls RunTest again until no row is left. A manual
 * path measures one chosen cell at one level, and a sync-data path builds one preconfigured
 * measurement per row. Pressure values reach subscribers through two events.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon;
using ImpCommon.Properties;
using ReflexStimulusType = ZALNERO.Titan.Suite.Impedance.Enums.ReflexStimulusType;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public class ReflexGrowthTest : Test
    {
        /// <summary>
        /// Set again by any sample with time below 100 and cleared once the closing stimulus point
        /// at stimEndTime has been sent, so each sweep sends that point once.
        /// </summary>
        private bool sendLastPoint = true;

        /// <summary>
        /// Makes sure observer.StartTest is sent only once per run. It is cleared when the last row
        /// ends, on Stop, when EarSide is set and when sync data passes the last row.
        /// </summary>
        private bool isStartCalled;

        /// <summary>
        /// The instance passed to SetTestSettings. Validation, sync-data setup and most hardware
        /// options are read from it.
        /// </summary>
        private StandardReflexSettings testSettings;
        /// <summary>
        /// Clone of the settings for the left ear. ChangeStartStopLevel edits it, and
        /// InitMeasurement and RunTest read start, stop and AutoRun from it when the ear is left.
        /// </summary>
        private StandardReflexSettings leftTestSettings;
        private StandardReflexSettings rightTestSettings;
        /// <summary>
        /// The measurement whose events drive the automatic or manual handlers. It is also stored
        /// in the base measurement field, and RunManualTest replaces it with a new object on each
        /// run.
        /// </summary>
        private IReflexMeasurement hwMeas;
        /// <summary>
        /// Index into SubReflexSettingsList of the active row, or -1 when none is active. RunTest
        /// increments it before searching, so a run starting from -1 begins at row 0.
        /// </summary>
        private int measurementCounter = -1;
        /// <summary>
        /// Stimulus levels, one per matrix column. Handlers turn a level reported by the hardware
        /// into a column with IndexOf, so a level that is not listed gives -1.
        /// </summary>
        private readonly List<int> levelList;
        private ReflexMatrixData reflexMatrixDataLeft;
        private ReflexMatrixData reflexMatrixDataRight;

        // private values for manual
        private ReflexTestDataLine manualRtdl;

        /// <summary>
        /// Grid dimensions from SetTestData: rows equal the settings row count and columns equal
        /// the length of levelList.
        /// </summary>
        private int numberOfRow = 0;
        private int numberOfCol = 0;
        /// <summary>
        /// True at the start of a sub-reflex or manual run, so that the first sample afterwards
        /// writes its pressure into the data line of its cell.
        /// </summary>
        private bool isFirstTime;
        /// <summary>
        /// Column of the most recently reported non-zero level. It stays unchanged while the
        /// reported level is about zero, and -1 makes the automatic handlers ignore events.
        /// </summary>
        private int colIndex;

        /// <summary>
        /// Cell and ear chosen by RunManualTest. The manual handlers use them instead of
        /// measurementCounter, colIndex and EarSide.
        /// </summary>
        private int manualRow;
        private int manualCol;
        private EarSide manualEarSide = EarSide.L;
        /// <summary>
        /// Backing field of ForcedStart, which is copied onto each hwMeas before EndInitialize.
        /// </summary>
        private bool forcedstart = false;
        public event NewLevelDelegate NewReflexPressureLevelEvent;
        public event StartLevelDelegate StartReflexPressureLevelEvent;

        public ReflexGrowthTest()
        {
            // The initial capacity of 5 is only a sizing hint, because SetTestData fills levelList
            // with as many levels as the settings give.
            testType = TestType.ReflexGrowth;
            levelList = new List<int>(5);
            isStartCalled = false;
        }

        /// <summary>
        /// Creates the measurement and then configures it. measurementCounter starts at -1, so
        /// right after construction InitMeasurement changes nothing until RunTest has chosen a row.
        /// </summary>
        public override void InitTest()
        {
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// Pushes the settings of row measurementCounter onto hwMeas. It does nothing when there is
        /// no measurement or the counter is outside the settings list, which includes the idle
        /// value -1.
        /// </summary>
        private void InitMeasurement()
        {
            if (hwMeas == null)
                return;

            if (0 <= measurementCounter && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                hwMeas.TympFrequency = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency);
                hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                hwMeas.TympLevel =
                    GetStimulusLevel(ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency));

                // Start and stop levels come from the copy for the current ear, so edits made by
                // ChangeStartStopLevel take effect here. Probe and stimulus settings come from
                // testSettings.
                if (earSide == EarSide.L)
                {
                    hwMeas.StartLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                    // Decay holds a single level: max equals start and the increment is 0, so a
                    // start of 90 runs only at 90. Growth sweeps from start to stop in
                    // LevelIncrease steps, so 80 to 100 by 5 gives 80, 85, 90, 95 and 100.
                    if (testSettings.Testtype == TestType.ReflexDecay)
                    {
                        hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.LevelIncrement = 0;
                    }
                    else
                    {
                        hwMeas.MaxLevel = leftTestSettings.SubReflexSettingsList[measurementCounter].StopLevel;
                        hwMeas.LevelIncrement = testSettings.LevelIncrease;
                    }
                }
                else
                {
                    hwMeas.StartLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                    if (testSettings.Testtype == TestType.ReflexDecay)
                    {
                        hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                        hwMeas.LevelIncrement = 0;
                    }
                    else
                    {
                        hwMeas.MaxLevel = rightTestSettings.SubReflexSettingsList[measurementCounter].StopLevel;
                        hwMeas.LevelIncrement = testSettings.LevelIncrease;
                    }
                }

                // The hardware brings the probe to GetTestPressure before measuring. The sync-data
                // setup turns this off.
                hwMeas.SetPressureBeforeMeasuring = true;
                hwMeas.TestPressure = GetTestPressure();
                hwMeas.ReflexType = ConvertReflexTestTypeToHWEnum(testSettings.Testtype);
                hwMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[measurementCounter].Output);
                hwMeas.AutoStop = (testSettings.Stopcriteria == StopCriteria.Reflex);
                hwMeas.StimulusType = ConvertStimulusTypeToHWEnum(testSettings.ReflexAdvancedSettings.ReflexStimulusType == ReflexStimulusType.Ramped, testSettings.SubReflexSettingsList[measurementCounter].Stimulus);
                hwMeas.Sensitivity = ConvertTestStopCriteriaToHWEnum(testSettings.TestStopCriteria);

                hwMeas.PressureCompensation = testSettings.ReflexAdvancedSettings.NoPressureCompensation;
                hwMeas.DriftCompensation = testSettings.ReflexAdvancedSettings.CompensateforGeneralDrifting;
                hwMeas.AutomaticGainControl = testSettings.ReflexAdvancedSettings.AGC;
                hwMeas.SmoothingIndex = testSettings.ReflexAdvancedSettings.SmoothingIndex;
                hwMeas.PumpActiveBetweenreflexes = testSettings.ReflexAdvancedSettings.PumpActiveBetweenReflexes;

                hwMeas.UseIntegrationInReflexdetection = testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
                hwMeas.DisplayOptions.ShowReflexValue = testSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
                hwMeas.ForcedStart = ForcedStart;
                // EndInitialize is called after every property has been assigned, so ForcedStart
                // is also in place before it.
                hwMeas.EndInitialize();

                // The computed pressure is stored in the shared settings. Stop, EndMeasurement,
                // the manual path and PrepareSyncDataChangeSide all read it back from there.
                testSettings.TestPressure = GetTestPressure();

                // The pressure is cast to int, which truncates toward zero, so -12.7 is published
                // as -12.
                StartReflexPressureLevelEvent?.Invoke((int)testSettings.TestPressure);
            }
        }

        /// <summary>
        /// Creates hwMeas and subscribes the automatic-mode handlers. If hardware is null, the
        /// previous hwMeas and measurement stay as they were.
        /// </summary>
        private void CreateMeasurement()
        {
            if (hardware == null)
                return;

            hwMeas = hardware.CreateMeasurement<IReflexMeasurement>();
            measurement = hwMeas;

            // If the hardware returns no measurement, hwMeas and measurement are both null and no
            // handlers are subscribed, so InitMeasurement returns at once later on.
            if (measurement == null)
                return;

            hwMeas.NewMeasurement += reflexMeas_NewMeasurement;
            hwMeas.EndMeasurement += EndMeasurement;
            hwMeas.EndOfSubReflex += hwMeas_EndOfSubReflex;
            hwMeas.ReflexStart += hwMeas_ReflexStart;
            hwMeas.ReflexPressureLevel += hwMeas_ReflexPressureLevel;
        }

        /// <summary>
        /// Forwards each live pressure reading to subscribers as an int truncated toward zero.
        /// </summary>
        private void hwMeas_ReflexPressureLevel(double pressureLevel)
        {
            NewReflexPressureLevelEvent?.Invoke((int)pressureLevel);
        }

        /// <summary>
        /// Builds one fully configured measurement per settings row for the sync-data path. Every
        /// value comes from the shared testSettings and never from the per-ear copies, and the
        /// sync-data handlers are wired in place of the automatic ones.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null)
                return null;

            // The sync handlers index the grid by measurementCounter starting at 0, and
            // EndMeasurementFromSyncData moves it forward one row per finished measurement.
            measurementCounter = 0;

            var retList = new List<IMeasurement>();
            for (var i = 0; i < testSettings.SubReflexSettingsList.Count; i++)
            {
                var reflexMeas = hardware.CreateMeasurement<IReflexMeasurement>();
                reflexMeas.NewMeasurement += reflexMeas_NewMeasurementFromSyncData;
                reflexMeas.EndMeasurement += EndMeasurementFromSyncData;
                reflexMeas.EndOfSubReflex += EndOfSubReflexFromSyncData;
                reflexMeas.ReflexStart += hwMeasurement_ReflexStart;

                reflexMeas.TympFrequency = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency);
                reflexMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(testSettings.SubReflexSettingsList[i].Stimulus);
                reflexMeas.TympLevel = GetStimulusLevel(ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency));
                reflexMeas.StartLevel = testSettings.SubReflexSettingsList[i].StartLevel;
                if (testSettings.Testtype == TestType.ReflexDecay)
                {
                    reflexMeas.MaxLevel = testSettings.SubReflexSettingsList[i].StartLevel;
                    reflexMeas.LevelIncrement = 0;
                }
                else
                {
                    reflexMeas.MaxLevel = testSettings.SubReflexSettingsList[i].StopLevel;
                    reflexMeas.LevelIncrement = testSettings.LevelIncrease;
                }
                // Unlike InitMeasurement, no pressure is set before measuring and TestPressure is
                // not assigned.
                reflexMeas.SetPressureBeforeMeasuring = false;
                reflexMeas.ReflexType = ConvertReflexTestTypeToHWEnum(testSettings.Testtype);
                reflexMeas.OutputType = ConvertOutputToHWEnum(testSettings.SubReflexSettingsList[i].Output);
                reflexMeas.AutoStart = testSettings.AutoRun;
                reflexMeas.AutoStop = (testSettings.Stopcriteria == StopCriteria.Reflex);
                reflexMeas.StimulusType = ConvertStimulusTypeToHWEnum(testSettings.ReflexAdvancedSettings.ReflexStimulusType == ReflexStimulusType.Ramped, testSettings.SubReflexSettingsList[i].Stimulus);
                reflexMeas.Sensitivity = ConvertTestStopCriteriaToHWEnum(testSettings.TestStopCriteria);
                reflexMeas.PressureCompensation = testSettings.ReflexAdvancedSettings.NoPressureCompensation;
                reflexMeas.DriftCompensation = testSettings.ReflexAdvancedSettings.CompensateforGeneralDrifting;
                reflexMeas.DisplayOptions.DisplayPositive = testSettings.ReflexAdvancedSettings.DisplayPositive;
                reflexMeas.DisplayOptions.ShowReflexValue = testSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
                reflexMeas.DisplayOptions.ReduceNumberOfGraphsPrinted = testSettings.ReduceNumberOfGraphsPrinted;
                reflexMeas.AutomaticGainControl = testSettings.ReflexAdvancedSettings.AGC;
                reflexMeas.SmoothingIndex = testSettings.ReflexAdvancedSettings.SmoothingIndex;
                reflexMeas.PumpActiveBetweenreflexes = testSettings.ReflexAdvancedSettings.PumpActiveBetweenReflexes;
                reflexMeas.UseIntegrationInReflexdetection = testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
                // The graph scale is 0.15 when DisplayAs_0_15 is set and 0.25 otherwise.
                reflexMeas.DisplayOptions.MaxScale = testSettings.ReflexAdvancedSettings.DisplayAs_0_15 ? 0.15 : 0.25;
                reflexMeas.EndInitialize();

                // For every row after the first, AutoStart is overwritten with true after
                // EndInitialize. The first row keeps the value of testSettings.AutoRun.
                if (i != 0)
                    reflexMeas.AutoStart = true;

                retList.Add(reflexMeas);
            }

            // An empty settings list gives null instead of an empty list, the same as a missing
            // hardware object.
            return retList.Count == 0 ? null : retList;
        }

        /// <summary>
        /// Test pressure is the neutral tympanogram pressure of the current ear, taken from
        /// LogicManager, plus PeakPressureOffset. It is only computed when NoPressureCompensation
        /// is false and is 0 otherwise, then clamped to the range -600 to 300. For example, a
        /// neutral of -50 and an offset of 20 give -30, while a neutral of 320 and an offset of 10
        /// give 330, which is clamped to 300.
        /// </summary>
        public double GetTestPressure()
        {
            var pressure = 0.0;
            if (!testSettings.ReflexAdvancedSettings.NoPressureCompensation)
            {
                if (earSide == EarSide.L)
                    pressure = LogicManager.Instance().NeutralTympLeft +
                               testSettings.ReflexAdvancedSettings.PeakPressureOffset;
                else
                    pressure = LogicManager.Instance().NeutralTympRight +
                               testSettings.ReflexAdvancedSettings.PeakPressureOffset;
            }

            if (300 < pressure)
            {
                pressure = 300;
            }

            if (-600 > pressure)
            {
                pressure = -600;
            }

            return pressure;
        }

        /// <summary>
        /// The manual path does not recompute the pressure. It takes the value last stored in
        /// testSettings.TestPressure by InitMeasurement and clamps it to the same range of -600 to
        /// 300.
        /// </summary>
        public double GetTestPressureToManualTestOnly()
        {
            var pressure = testSettings.TestPressure;

            if (300 < pressure)
            {
                pressure = 300;
            }

            if (-600 > pressure)
            {
                pressure = -600;
            }

            return pressure;
        }

        public override string ToString()
        {
            return "ReflexGrowth";
        }

        /// <summary>
        /// testId is ignored. RunTest increments measurementCounter and looks for the next AutoRun
        /// row, or ends the test when there is none.
        /// </summary>
        public override void EndOfSubTest(int testId)
        {
            RunTest();
        }

        /// <summary>
        /// The cast throws if ts is not StandardReflexSettings. Each call makes fresh clones for
        /// both ears, so per-ear edits made earlier by ChangeStartStopLevel are thrown away.
        /// </summary>
        public override void SetTestSettings(TestSettings ts)
        {
            testSettings = (StandardReflexSettings) ts;
            leftTestSettings = (StandardReflexSettings) ts.Clone();
            rightTestSettings = (StandardReflexSettings) ts.Clone();
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        public override TestSettings GetTestSettings(EarSide side)
        {
            return side == EarSide.L ? leftTestSettings : rightTestSettings;
        }

        #region Event Delegates to API

        /// <summary>
        /// Automatic handler for the end of one level of a sub-reflex. It marks the reflex result
        /// on the last data line of the cell at measurementCounter and colIndex and reports it to
        /// the observer. Manual runs and unknown levels are ignored.
        /// </summary>
        private void hwMeas_EndOfSubReflex(bool reflexDetected, double meanOfArea, double deviation)
        {
            if (isManualMode)
            {
                return;
            }

            if (colIndex == -1)
            {
                return;
            }

            // Makes the first sample of the next level write its pressure into that level's cell.
            isFirstTime = true;
            ReflexLabalMode hasReflex;

            if (!reflexDetected)
            {
                hasReflex = ReflexLabalMode.NoReflex;
            }
            else
            {
                hasReflex = ReflexLabalMode.Reflex;

                // Only standard probe-tone runs register a DetectedReflexInfo with LogicManager.
                // The range check leaves DetectedReflexLevel unset when colIndex does not index
                // levelList.
                if (testSettings.ReflexAdvancedSettings.ProbeToneFrequency == ProbeToneFrequency.Standard)
                {
                    var reflexInfo = new DetectedReflexInfo();
                    reflexInfo.EarSide = earSide;
                    reflexInfo.Output = testSettings.SubReflexSettingsList[measurementCounter].Output;
                    reflexInfo.Stimulus = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;
                    reflexInfo.TestStopCriteria = testSettings.TestStopCriteria;
                    reflexInfo.StartLevel = testSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                    reflexInfo.IncreaseLevel = testSettings.LevelIncrease;
                    if (0 <= colIndex && colIndex < levelList.Count)
                    {
                        reflexInfo.DetectedReflexLevel = levelList[colIndex];
                    }
                    LogicManager.Instance().AddDetectedReflex(reflexInfo);
                }
            }

            var rtdl = (ReflexTestDataLine)(EarSide == EarSide.L
                ? reflexMatrixDataLeft.GetTestData(measurementCounter, colIndex).GetLastDataLine()
                : reflexMatrixDataRight.GetTestData(measurementCounter, colIndex).GetLastDataLine());

            rtdl.ReflexDetected = hasReflex;

            // Integration values are stored in the data line only when integration is enabled, but
            // both messages below always carry them.
            if (testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
            {
                rtdl.MeanOfArea = meanOfArea;
                rtdl.DeviationReflexCurve = deviation;
            }

            // In table mode, the message is marked IsEndOfSubReflex and is sent only when an
            // observer exists. Graph mode sends it without that flag.
            if (testSettings.ReflexAdvancedSettings.DisplayAsGraph == false)
            {
                if (testObserver != null)
                {
                    var rtdInfo = new ReflexTestDataInfo();
                    rtdInfo.DisplayAsGraph = false;
                    rtdInfo.ReflexDetected = hasReflex;
                    rtdInfo.Row = measurementCounter;
                    rtdInfo.Col = colIndex;
                    rtdInfo.TestType = testType;
                    rtdInfo.RtTestId = testIndex;
                    rtdInfo.Earside = earSide;
                    rtdInfo.DeviationReflexCurve = deviation;
                    rtdInfo.MeanOfArea = meanOfArea;
                    rtdInfo.IsEndOfSubReflex = true;
                    testObserver.SendMessageToControl(rtdInfo);
                    return;
                }
            }
            else
            {
                var rtdInfo = new ReflexTestDataInfo();
                rtdInfo.DisplayAsGraph = true;
                rtdInfo.ReflexDetected = hasReflex;
                rtdInfo.Row = measurementCounter;
                rtdInfo.Col = colIndex;
                rtdInfo.TestType = testType;
                rtdInfo.RtTestId = testIndex;
                rtdInfo.Earside = earSide;
                rtdInfo.DeviationReflexCurve = deviation;
                rtdInfo.MeanOfArea = meanOfArea;

                testObserver?.SendMessageToControl(rtdInfo);
            }
        }

        /// <summary>
        /// When the hardware starts a reflex at a level, the target cell's earlier curves are
        /// emptied so that a re-measured cell starts blank. In manual mode the cell is the one
        /// chosen by RunManualTest.
        /// </summary>
        private void hwMeas_ReflexStart(double level, double pressure)
        {
            if (testObserver == null)
            {
                return;
            }

            if (isManualMode)
            {
                if (0 <= manualRow && 0 <= manualCol)
                {
                    testObserver.ClearControl(manualRow, manualCol);
                    ClearData(manualRow, manualCol, manualEarSide);
                }
            }
            else
            {
                // A level of about zero, with an absolute value up to 0.0001, keeps the previous
                // colIndex. Otherwise the level is cast to int, which truncates, so 85.6 looks up
                // 85.
                if (Math.Abs(level) > 0.0001)
                {
                    colIndex = levelList.IndexOf((int)level);
                }

                if (0 <= measurementCounter && 0 <= colIndex)
                {
                    testObserver.ClearControl(measurementCounter, colIndex);
                    ClearData(measurementCounter, colIndex, EarSide);
                }
            }
        }

        /// <summary>
        /// Returns the last data line of the cell on the given ear's matrix. The cast throws if
        /// that line is not a ReflexTestDataLine.
        /// </summary>
        private ReflexTestDataLine GetDataLine(int row, int col, EarSide side)
        {
            return (ReflexTestDataLine)(side == EarSide.L ? 
                reflexMatrixDataLeft.GetTestData(row, col).GetLastDataLine() : 
                reflexMatrixDataRight.GetTestData(row, col).GetLastDataLine());
        }

        /// <summary>
        /// Empties the result points and stimulus curve of the cell's last line but keeps the line
        /// and its level, output and stimulus. The two-argument ClearData replaces the line
        /// instead.
        /// </summary>
        private void ClearData(int row, int col, EarSide side)
        {
            var currentDataLine = GetDataLine(row, col, side);
            currentDataLine.ResultData.ClearResultData();
            currentDataLine.StimulusCurve.Clear();
        }

        /// <summary>
        /// Per-sample automatic handler. It finds the column from the reported level, stores the
        /// impedance point in that cell's last line and sends the point to the observer together
        /// with the stimulus marker.
        /// </summary>
        private void reflexMeas_NewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (isManualMode)
            {
                return;
            }

            // Pressure is published before any filtering, so samples that are dropped below still
            // update subscribers.
            NewReflexPressureLevelEvent?.Invoke((int)pressureLevel);

            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even number,
            // so 85.6 gives 86 here while hwMeas_ReflexStart gives 85 for the same level.
            if (Math.Abs(stimulusLevel) > 0.0001)
            {
                colIndex = levelList.IndexOf(Convert.ToInt32(stimulusLevel));
            }

            // Samples with time 32700 or from a level not in levelList are not stored or sent.
            if (time == 32700 || colIndex == -1)
            {
                return;
            }

            // Stimulus markers are recorded up to 1500 for a ramped stimulus and up to 750
            // otherwise.
            var stimEndTime = testSettings.ReflexAdvancedSettings.ReflexStimulusType == ReflexStimulusType.Ramped ? 1500 : 750;
            if (time < 100) sendLastPoint = true;

            var rtdInfo = new ReflexTestDataInfo();
            rtdInfo.Row = measurementCounter;
            rtdInfo.Col = colIndex;
            rtdInfo.TestType = testType;
            rtdInfo.RtTestId = testIndex;
            rtdInfo.Earside = earSide;
            rtdInfo.IsFirstTime = isFirstTime;

            var lastDataLine = GetDataLine(measurementCounter, colIndex, EarSide);
            if (isFirstTime)
            {
                lastDataLine.Pressure = pressureLevel;
            }

            isFirstTime = false;

            lastDataLine.ResultData.AddXYPoint(new XYPoint(time, impedance));
            rtdInfo.SetReflexXYPoint(time, impedance);

            // Through stimEndTime, each stimulus point at 0.0 is both stored and sent. After that,
            // only one point at exactly stimEndTime is sent and none is stored. With a stimEndTime
            // of 750 and samples at 740, 760 and 780, the sample at 740 adds a point, 760 sends
            // (750, 0) and 780 sends none.
            if (time <= stimEndTime)
            {
                lastDataLine.AddStimulusXYPoint(new XYPoint(time, 0.0));
                rtdInfo.SetStimulusXYPoint(time, 0.0);
            }
            else if (sendLastPoint)
            {
                rtdInfo.SetStimulusXYPoint(stimEndTime, 0.0);
                sendLastPoint = false;
            }

            testObserver?.SendMessageToControl(rtdInfo);
        }

        /// <summary>
        /// Automatic end-of-measurement handler. A non-zero error code is reported and leaves
        /// measurementCounter unchanged.
        /// </summary>
        public override void EndMeasurement(int errorCode)
        {
            if (isManualMode)
            {
                return;
            }

            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
                return;
            }

            // The last row ends the whole test. For example, with 3 rows and the counter at 2, 2 +
            // 1 equals 3. The counter is reset before the call, so TestDone receives -1, and the
            // stored test pressure is then published.
            if (measurementCounter + 1 == testSettings.SubReflexSettingsList.Count)
            {
                measurementCounter = -1;
                testObserver.TestDone(testIndex, measurementCounter);
                isStartCalled = false;
                NewReflexPressureLevelEvent?.Invoke((int)testSettings.TestPressure);
                return;
            }

            // After a stop, the counter is stepped back so that the increment at the start of the
            // next RunTest lands on the same row again.
            if (testState != TitanTestState.Stopped)
            {
                testObserver.SubTestDone(measurementCounter);
            }
            else
            {
                measurementCounter--;
            }
        }

        #endregion

        /// <summary>
        /// Moves to the next row whose AutoRun is set, validates it, configures hwMeas, resets that
        /// row's cells and starts the measurement. It is called again for each later row through
        /// EndOfSubTest.
        /// </summary>
        public override void RunTest()
        {
            measurementCounter++;

            var foundTest = false;

            // Clearing happens only when the counter has just become 0, which means a run that
            // started from -1.
            ClearOnFirstRun();

            // AutoRun is read from the current ear's copy. With AutoRun values of false, true and
            // true and the counter moving from -1 to 0, the search lands on row 1.
            var list = EarSide == EarSide.L ? leftTestSettings.SubReflexSettingsList : rightTestSettings.SubReflexSettingsList;
            for (var i = measurementCounter; i < list.Count; i++)
            {
                if (!list[i].AutoRun)
                {
                    continue;
                }

                measurementCounter = i;
                foundTest = true;
                break;
            }

            // When no later row has AutoRun set, TestDone receives the counter as it was after the
            // increment, for example 3 for a list of 3 rows, and the counter then goes back to -1.
            if (foundTest == false)
            {
                testObserver.TestDone(testIndex, measurementCounter);
                measurementCounter = -1;
                return;
            }

            isFirstTime = true;

            // A failed validation has already reported its error and ends the whole test instead
            // of skipping only that row.
            if (!ValidateStartStopLevel())
            {
                testObserver.TestDone(testIndex, measurementCounter);
                measurementCounter = -1;
                return;
            }

            InitMeasurement();

            // In these cases nothing starts and measurementCounter keeps the row it has advanced
            // to.
            if (measurement == null || measurement.Running || testState == TitanTestState.Stopped)
                return;

            // Each column of the current row gets a fresh data line for the current ear, so
            // earlier results of that row are dropped before it runs again.
            for (var i = 0; i < numberOfCol; i++)
            {
                ClearData(measurementCounter, i);
            }

            if (testObserver != null)
            {
                // SubTestStart is sent for every row. StartTest is sent only for the first row
                // started since isStartCalled was last cleared.
                testObserver.SubTestStart(testIndex, measurementCounter);
                if (!isStartCalled)
                {
                    testObserver.StartTest(testIndex, measurementCounter);
                    isStartCalled = true;
                }
            }

            // Exceptions from Start are reported through MessageHandler and not rethrown, and
            // measurementCounter stays on the row that failed to start.
            try
            {
                measurement.Start();
            }
            catch (MeasurementRunningException mre)
            {
                MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Debug, mre);
            }
            catch (HardwareErrorException he)
            {
                MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Debug, he);
            }
            catch (CommandFailedException cfe)
            {
                // For command 1796, selected ErrorCode values are mapped to reporter codes 3, 4 or
                // 900, and any other value keeps the default code of Error. Other commands are
                // reported with their raw ErrorCode.
                if (cfe.Command == 1796)
                {
                    var err = new Error {exception = cfe, messagePriority = MessagePriority.Debug};

                    if (cfe.ErrorCode == 0x2020008)
                    {
                        err.errorCode = 3;
                    }
                    else if (cfe.ErrorCode == 0x2010008)
                    {
                        err.errorCode = 4;
                    }
                    else if (cfe.ErrorCode == 0x1020004)
                    {
                        err.errorCode = 900;
                    }
                    else if (cfe.ErrorCode == 0x2040008)
                    {
                        err.errorCode = 3;
                    }

                    MessageHandler.Instance().Report(err);
                }
                else
                {
                    MessageHandler.Instance()
                        .Report(Resources.str_Unknow_Error, MessagePriority.Debug, cfe, (int) cfe.ErrorCode);
                }
            }
            catch (NotSupportedByFirmwareException nsbf)
            {
                // The required firmware version is reported as text under the fixed code 500000.
                MessageHandler.Instance().Report(nsbf.RequiredVersion.ToString(), MessagePriority.Debug, nsbf,
                    500000);
            }
        }

        /// <summary>
        /// On the first automatic row, every row and column of the current ear's matrix gets a
        /// fresh data line, so results from an earlier run on this ear are gone.
        /// </summary>
        private void ClearOnFirstRun()
        {
            if (measurementCounter.Equals(0) && !IsManualMode)
            {
                for (var i = 0; i < numberOfCol; i++)
                {
                    if (EarSide == EarSide.L)
                    {
                        // The row count comes from the matrix itself, while the column count comes
                        // from numberOfCol set in SetTestData.
                        for (int j = 0; j < reflexMatrixDataLeft.GetNumberOfRows(); j++)
                        {
                            ClearData(j, i);
                        }
                    }
                    else
                    {
                        for (int j = 0; j < reflexMatrixDataRight.GetNumberOfRows(); j++)
                        {
                            ClearData(j, i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the cell's data for the current ear with one new line that carries the column's
        /// level and the row's output and stimulus. After this, GetLastDataLine returns the new
        /// line. An index outside levelList or the settings list throws.
        /// </summary>
        private void ClearData(int row, int column)
        {
            var data = new ReflexTestDataLine
            {
                earSide = EarSide,
                Level = levelList[column],
                Output = testSettings.SubReflexSettingsList[row].Output,
                Stimulus = testSettings.SubReflexSettingsList[row].Stimulus,
                ProbeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency
            };

            if (EarSide.Equals(EarSide.L))
            {
                reflexMatrixDataLeft.GetTestData(row, column).ClearSideData(EarSide);
                reflexMatrixDataLeft.GetTestData(row, column).AddTestDataLine(data);
            }
            else
            {
                reflexMatrixDataRight.GetTestData(row, column).ClearSideData(EarSide);
                reflexMatrixDataRight.GetTestData(row, column).AddTestDataLine(data);
            }
        }

        /// <summary>
        /// Checks the current row's settings in a fixed order, and the first failure reports its
        /// code and returns false. The order is the probe-tone licence (1004), the contra licence
        /// (1003), start above stop (1000), then the start level and the stop level for the output
        /// and stimulus. A counter outside the list returns false without reporting anything.
        /// </summary>
        private bool ValidateStartStopLevel()
        {
            if (measurementCounter >= 0 && measurementCounter < testSettings.SubReflexSettingsList.Count)
            {
                var startLevel = testSettings.SubReflexSettingsList[measurementCounter].StartLevel;
                var stopLevel = testSettings.SubReflexSettingsList[measurementCounter].StopLevel;
                var stimOutput = testSettings.SubReflexSettingsList[measurementCounter].Output;
                var stim = testSettings.SubReflexSettingsList[measurementCounter].Stimulus;

                // The levels here come from testSettings, not from the per-ear copy that
                // InitMeasurement sends to the hardware.
                if (testSettings.ReflexAdvancedSettings.ProbeToneFrequency != ProbeToneFrequency.Standard && !LicenseHolder.Instance().HasLicenseToHighProbeTone)
                {
                    //Error no license. 
                    return SendError(1004);
                }

                if (stimOutput != Output.IPSI && !LicenseHolder.Instance().HasLicenseToReflexContra)
                {
                    //Error no license. 
                    return SendError(1003);
                }

                //Display No valid start & stop level!
                if (startLevel > stopLevel)
                {
                    // A start of 100 with a stop of 90 fails here with code 1000 before any
                    // stimulus check runs.
                    return SendError(1000);
                }

                // When a level is invalid for the combination, a stimulus whose maximum level for
                // that output is 0 reports 4 for ipsi or 3 for contra. Any other invalid level
                // reports 1000.
                if (!StimulusDictionary.IsValidCombination(stimOutput, stim, startLevel))
                {
                    if (stimOutput == Output.IPSI)
                    {
                        if (StimulusDictionary.GetMaxIpsiLevel(stim) == 0)
                        {
                            //Ipsi not supported
                            return SendError(4);
                        }
                    }
                    else
                    {
                        if (StimulusDictionary.GetMaxContraLevel(stim) == 0)
                        {
                            //Contra not supported
                            return SendError(3);
                        }
                    }

                    //Display No valid start & stop level!
                    return SendError(1000);
                }

                if (!StimulusDictionary.IsValidCombination(stimOutput, stim, stopLevel))
                {
                    if (stimOutput == Output.IPSI)
                    {
                        if (StimulusDictionary.GetMaxIpsiLevel(stim) == 0)
                        {
                            //Ipsi not supported
                            return SendError(4);
                        }
                    }
                    else
                    {
                        if (StimulusDictionary.GetMaxContraLevel(stim) == 0)
                        {
                            //Contra not supported
                            return SendError(3);
                        }
                    }

                    //Display No valid start & stop level!
                    return SendError(1000);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Always returns false, so that validation can return its result directly.
        /// </summary>
        private bool SendError(int errorCode)
        {
            var err = new Error
            {
                messagePriority = MessagePriority.Debug,
                errorCode = errorCode
            };
            MessageHandler.Instance().Report(err);
            return false;
        }

        /// <summary>
        /// Acts only while the measurement is running. It then stops it, resets the row counter and
        /// the StartTest flag, and publishes the stored test pressure.
        /// </summary>
        public override void Stop()
        {
            if (measurement.Running)
            {
                measurement.Stop();
                measurementCounter = -1;
                this.isStartCalled = false;
                if (NewReflexPressureLevelEvent != null && testSettings != null)
                {
                    NewReflexPressureLevelEvent((int)testSettings.TestPressure);
                }
            }
        }

        /// <summary>
        /// Only stops a running measurement and is null-safe. Row and manual state stay as they
        /// are.
        /// </summary>
        public override void StopManualTest()
        {
            if (measurement?.Running ?? false)
            {
                measurement.Stop();
            }
        }

        /// <summary>
        /// Derives the level columns and grid shape from testSettings, then initializes both ear
        /// matrices with the same shape and attaches the settings. If testSettings is null, only
        /// numberOfCol, testData and levelList are reset.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            numberOfCol = 0;

            testData = td;

            var outputList = new List<Output>();
            var stimulusList = new List<Stimulus>();
            levelList.Clear();

            //For no level start & stop selection
            var startLevel = 50;
            var stopLevel = 100;

            if (testSettings != null)
            {
                if (0 < testSettings.SubReflexSettingsList.Count)
                {
                    startLevel = testSettings.SubReflexSettingsList[0].StartLevel;
                    stopLevel = testSettings.SubReflexSettingsList[0].StopLevel;
                }

                // Growth columns cover the lowest start to the highest stop of all rows. For rows
                // 70 to 90 and 80 to 100 with a step of 5, the columns are 70, 75 and so on up to
                // 100, seven in all.
                foreach (var s in testSettings.SubReflexSettingsList)
                {
                    if (startLevel > s.StartLevel)
                    {
                        startLevel = s.StartLevel;
                    }

                    if (stopLevel < s.StopLevel)
                    {
                        stopLevel = s.StopLevel;
                    }

                    stimulusList.Add(s.Stimulus);
                    outputList.Add(s.Output);
                }

                // Decay columns are the distinct start levels in sorted order, so start levels of
                // 90, 80 and 90 give the columns 80 and 90.
                if (testSettings.Testtype == TestType.ReflexDecay)
                {
                    foreach (var subTest in testSettings.SubReflexSettingsList)
                    {
                        if (levelList.IndexOf(subTest.StartLevel) == -1)
                        {
                            numberOfCol++;
                            levelList.Add(subTest.StartLevel);
                        }
                    }

                    levelList.Sort();
                }
                else
                {
                    // The last column is the highest step that does not pass stopLevel, so 70 to
                    // 98 by 5 ends at 95.
                    for (var i = startLevel; i <= stopLevel; i = i + testSettings.LevelIncrease)
                    {
                        numberOfCol++;
                        levelList.Add(i);
                    }
                }

                numberOfRow = testSettings.SubReflexSettingsList.Count;
                var probToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency;

                var reflexTestData = (ReflexTestData)testData;
                reflexTestData.ReflexMatrixDataLeft.InitNewMatrix(numberOfRow, numberOfCol, levelList, stimulusList, outputList, probToneFrequency);
                reflexTestData.ReflexMatrixDataRight.InitNewMatrix(numberOfRow, numberOfCol, levelList, stimulusList, outputList, probToneFrequency);

                reflexMatrixDataLeft = reflexTestData.ReflexMatrixDataLeft;
                reflexMatrixDataRight = reflexTestData.ReflexMatrixDataRight;

                reflexMatrixDataLeft.SetTestSettings(testSettings);
                reflexMatrixDataRight.SetTestSettings(testSettings);
            }
        }

        /// <summary>
        /// Computes the same columns as SetTestData but adopts the matrices already in td without
        /// initializing them or attaching settings to them.
        /// </summary>
        public override void SetTestDataFromActual(TestData td)
        {
            numberOfCol = 0;

            testData = td;

            //For no level start & stop selection
            var startLevel = 50;
            var stopLevel = 100;

            if (testSettings != null)
            {
                if (0 < testSettings.SubReflexSettingsList.Count)
                {
                    startLevel = testSettings.SubReflexSettingsList[0].StartLevel;
                    stopLevel = testSettings.SubReflexSettingsList[0].StopLevel;
                }

                foreach (var s in testSettings.SubReflexSettingsList)
                {
                    if (startLevel > s.StartLevel)
                    {
                        startLevel = s.StartLevel;
                    }

                    if (stopLevel < s.StopLevel)
                    {
                        stopLevel = s.StopLevel;
                    }
                }

                if (testSettings.Testtype == TestType.ReflexDecay)
                {
                    foreach (var subTest in testSettings.SubReflexSettingsList)
                    {
                        if (levelList.IndexOf(subTest.StartLevel) == -1)
                        {
                            numberOfCol++;
                            levelList.Add(subTest.StartLevel);
                        }
                    }

                    levelList.Sort();
                }
                else
                {
                    for (var i = startLevel; i <= stopLevel; i = i + testSettings.LevelIncrease)
                    {
                        numberOfCol++;
                        levelList.Add(i);
                    }
                }

                numberOfRow = testSettings.SubReflexSettingsList.Count;
                reflexMatrixDataLeft = ((ReflexTestData)testData).ReflexMatrixDataLeft;
                reflexMatrixDataRight = ((ReflexTestData)testData).ReflexMatrixDataRight;
            }
        }

        /// <summary>
        /// Dispatches on the string returned by obj.ToString and then on TaskDescriptions. Any
        /// other task text is ignored, and the cast throws if another type returns the same string.
        /// </summary>
        public override void SetManualTestInfo(object obj)
        {
            if (obj.ToString() != "ManualReflexTestInfo")
            {
                return;
            }

            var mti = (ManualReflexTestInfo) obj;
            if (mti.TaskDescriptions == "RunManual")
            {
                RunManualTest(mti.Row, mti.Col, mti.Stim, mti.ManualOutput, mti.StartLevel, mti.ManualEarSide);
            }
            else if (mti.TaskDescriptions == "ChangeLevel")
            {
                ChangeStartStopLevel(mti);
            }
        }

        /// <summary>
        /// The task "Add" first sets both events to null, so the delegates from the info become the
        /// only subscribers. Any other task text removes those delegates.
        /// </summary>
        public override void SetTestInfo(object obj)
        {
            if (obj.ToString() != "PressureTestInfo")
            {
                return;
            }

            if (obj is PressureTestInfo pressureTestInfo)
            {
                if (pressureTestInfo.TaskDescription == "Add")
                {
                    NewReflexPressureLevelEvent = null;
                    StartReflexPressureLevelEvent = null;

                    NewReflexPressureLevelEvent += pressureTestInfo.NewLevelDe;
                    StartReflexPressureLevelEvent += pressureTestInfo.StartLevelDe;
                }
                else
                {
                    if (NewReflexPressureLevelEvent != null)
                        NewReflexPressureLevelEvent -= pressureTestInfo.NewLevelDe;
                    if (StartReflexPressureLevelEvent != null)
                        StartReflexPressureLevelEvent -= pressureTestInfo.StartLevelDe;
                }
            }
        }

        public override TestType GetTestSettingsType()
        {
            return testSettings.Testtype;
        }

        /// <summary>
        /// Edits the start level, stop level and AutoRun of one row in the given ear's copy. It is
        /// ignored while the measurement runs, and rows outside the list are ignored.
        /// </summary>
        private void ChangeStartStopLevel(ManualReflexTestInfo mfti)
        {
            if (hwMeas != null && measurement.Running)
            {
                return;
            }

            if (mfti.ManualEarSide == EarSide.L)
            {
                if (0 <= mfti.Row && mfti.Row < testSettings.SubReflexSettingsList.Count)
                {
                    leftTestSettings.SubReflexSettingsList[mfti.Row].StartLevel = mfti.StartLevel;
                    leftTestSettings.SubReflexSettingsList[mfti.Row].StopLevel = mfti.StopLevel;
                    leftTestSettings.SubReflexSettingsList[mfti.Row].AutoRun = mfti.AutoRun;
                }
            }
            else
            {
                if (0 <= mfti.Row && mfti.Row < testSettings.SubReflexSettingsList.Count)
                {
                    rightTestSettings.SubReflexSettingsList[mfti.Row].StartLevel = mfti.StartLevel;
                    rightTestSettings.SubReflexSettingsList[mfti.Row].StopLevel = mfti.StopLevel;
                    rightTestSettings.SubReflexSettingsList[mfti.Row].AutoRun = mfti.AutoRun;
                }
            }

            // Reconfigures hwMeas for the current row and current ear, which may not be the ear
            // that was just edited.
            InitMeasurement();
        }

        /// <summary>
        /// Manual single-cell run at one fixed level. It checks licences, stops a running
        /// measurement instead of starting a new one, builds a new hwMeas wired to the manual
        /// handlers, resets the cell's data to a new line and starts.
        /// </summary>
        public void RunManualTest(int row, int col, Stimulus stim, Output manualOutput, int startLevel, EarSide manualEside)
        {
            // The licence checks run in this order: ReflexGrowth (1001), contra output (1003),
            // then high probe tone (1004). The first check that fails reports its code and
            // returns.
            if (!LicenseHolder.Instance().HasLicense(TestType.ReflexGrowth))
            {
                //Error no license. 
                var err = new Error
                {
                    messagePriority = MessagePriority.Debug,
                    errorCode = 1001
                };
                MessageHandler.Instance().Report(err);
                return;
            }

            if (manualOutput != Output.IPSI && !LicenseHolder.Instance().HasLicenseToReflexContra)
            {
                //Error no license. 
                var err = new Error
                {
                    messagePriority = MessagePriority.Debug,
                    errorCode = 1003
                };
                MessageHandler.Instance().Report(err);
                return;
            }

            if (testSettings.ReflexAdvancedSettings.ProbeToneFrequency != ProbeToneFrequency.Standard && !LicenseHolder.Instance().HasLicenseToHighProbeTone)
            {
                //Error no license. 
                var err = new Error
                {
                    messagePriority = MessagePriority.Debug,
                    errorCode = 1004
                };
                MessageHandler.Instance().Report(err);
                return;
            }

            // While a measurement is running, a call in manual mode stops it and returns, so that
            // call does not start a new run.
            if (hwMeas != null && measurement.Running)
            {
                if (isManualMode)
                {
                    measurement.Stop();
                }

                return;
            }

            if (!isManualMode)
            {
                return;
            }

            if (hardware == null)
                return;

            // Each run creates a new measurement. ReflexStart uses the shared handler, whose
            // manual branch clears the manual cell.
            hwMeas = hardware.CreateMeasurement<IReflexMeasurement>();
            measurement = hwMeas;
            hwMeas.NewMeasurement += reflexMeas_NewManualMeasurement;
            hwMeas.EndMeasurement += EndManualMeasurement;
            hwMeas.EndOfSubReflex += hwMeas_EndOfManualSubReflex;
            hwMeas.ReflexStart += hwMeas_ReflexStart;
            hwMeas.ReflexPressureLevel += hwMeas_ReflexPressureLevel;

            manualRow = row;
            manualCol = col;
            manualEarSide = manualEside;
            // Set so that a later automatic RunTest does not send StartTest again until the flag
            // is cleared.
            isStartCalled = true;

            hwMeas.SetPressureBeforeMeasuring = true;
            hwMeas.TestPressure = GetTestPressureToManualTestOnly();
            hwMeas.TympFrequency = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency);
            hwMeas.StimulusFrequency = StimulusDictionary.GetStimulusAsInt(stim);
            hwMeas.StartLevel = startLevel;
            hwMeas.TympLevel = GetStimulusLevel(ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(testSettings.ReflexAdvancedSettings.ProbeToneFrequency));
            // Max equal to start, no increment and no automatic stop keep the stimulus at
            // startLevel.
            hwMeas.MaxLevel = startLevel;
            hwMeas.OutputType = ConvertOutputToHWEnum(manualOutput);
            hwMeas.AutoStop = false;
            hwMeas.LevelIncrement = 0;
            hwMeas.StimulusType = ConvertStimulusTypeToHWEnum(testSettings.ReflexAdvancedSettings.ReflexStimulusType == ReflexStimulusType.Ramped,stim);
            hwMeas.PressureCompensation = testSettings.ReflexAdvancedSettings.NoPressureCompensation;
            hwMeas.DriftCompensation = testSettings.ReflexAdvancedSettings.CompensateforGeneralDrifting;
            hwMeas.AutomaticGainControl = testSettings.ReflexAdvancedSettings.AGC;
            hwMeas.PumpActiveBetweenreflexes = testSettings.ReflexAdvancedSettings.PumpActiveBetweenReflexes;
            hwMeas.UseIntegrationInReflexdetection = testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
            hwMeas.SmoothingIndex = testSettings.ReflexAdvancedSettings.SmoothingIndex;
            hwMeas.Sensitivity = ConvertTestStopCriteriaToHWEnum(testSettings.TestStopCriteria);
            hwMeas.ReflexType = ZALNERO.Common.GeneralHardware.Impedance.ReflexType.None;
            hwMeas.ForcedStart = ForcedStart;
            hwMeas.EndInitialize();

            StartReflexPressureLevelEvent?.Invoke((int)hwMeas.TestPressure);

            manualRtdl = new ReflexTestDataLine
            {
                earSide = manualEarSide,
                Level = startLevel,
                Output = manualOutput,
                Stimulus = stim,
                Pressure = GetTestPressureToManualTestOnly(),
                ProbeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency
            };


            // The matrix comes from TestDataManager for testIndex. If the cell exists, it loses
            // all its lines and manualRtdl becomes its only line, and nothing is added when
            // GetTestData returns null.
            ReflexMatrixData ReflexMatData = (manualEarSide == EarSide.L) ? 
                ((ReflexTestData)TestDataManager.Instance().GetTestData(testIndex)).ReflexMatrixDataLeft: 
                ((ReflexTestData)TestDataManager.Instance().GetTestData(testIndex)).ReflexMatrixDataRight;
            if (ReflexMatData.GetTestData(manualRow, manualCol) != null)
            {
                ReflexMatData.GetTestData(manualRow, manualCol).ClearAll();
                ReflexMatData.GetTestData(manualRow, manualCol).AddTestDataLine(manualRtdl);
            }

            isFirstTime = true;

            if (measurement != null && !measurement.Running)
            {
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException mre)
                {
                    MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Debug, mre);
                }
                catch (HardwareErrorException he)
                {
                    MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Debug, he);
                }
                catch (CommandFailedException cfe)
                {
                    // The same mapping from command 1796 codes to reporter codes as in RunTest,
                    // here for three ErrorCode values.
                    if (cfe.Command == 1796)
                    {
                        var err = new Error {exception = cfe, messagePriority = MessagePriority.Debug};

                        if (cfe.ErrorCode == 0x2020008)
                        {
                            err.errorCode = 3;
                        }
                        else if (cfe.ErrorCode == 0x2010008)
                        {
                            err.errorCode = 4;
                        }
                        else if (cfe.ErrorCode == 0x1020004)
                        {
                            err.errorCode = 900;
                        }

                        MessageHandler.Instance().Report(err);
                    }
                    else
                    {
                        MessageHandler.Instance()
                            .Report(Resources.str_Unknow_Error, MessagePriority.Debug, cfe, (int) cfe.ErrorCode);
                    }
                }
                catch (NotSupportedByFirmwareException nsbf)
                {
                    MessageHandler.Instance().Report(nsbf.RequiredVersion.ToString(), MessagePriority.Debug, nsbf,
                        500000);
                }
            }
        }

        /// <summary>
        /// Manual end of a reflex. It writes the result, and the integration values when enabled,
        /// to the manual cell's last line in the ear matrix fields, then reports it.
        /// </summary>
        private void hwMeas_EndOfManualSubReflex(bool reflexDetected, double meanOfArea, double deviation)
        {
            if (!isManualMode)
            {
                return;
            }
                        
            ReflexLabalMode hasReflex = reflexDetected ? ReflexLabalMode.Reflex : ReflexLabalMode.NoReflex;
            if (manualEarSide == EarSide.L)
            {
                ((ReflexTestDataLine)reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine()).ReflexDetected = hasReflex;
            }
            else
            {
                ((ReflexTestDataLine)reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine()).ReflexDetected = hasReflex;
            }

            if (testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
            {
                if (manualEarSide == EarSide.L)
                {
                    (reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine() as ReflexTestDataLine).MeanOfArea = meanOfArea;
                    (reflexMatrixDataLeft.GetTestData(manualRow, manualCol).GetLastDataLine() as ReflexTestDataLine).DeviationReflexCurve = deviation;
                }
                else
                {
                    (reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine() as ReflexTestDataLine).MeanOfArea = meanOfArea;
                    (reflexMatrixDataRight.GetTestData(manualRow, manualCol).GetLastDataLine() as ReflexTestDataLine).DeviationReflexCurve = deviation;
                }
            }

            // In table mode the message is sent and the method returns. In graph mode it also
            // calls TestDone with 0, which ends the manual run for the observer.
            if (testSettings.ReflexAdvancedSettings.DisplayAsGraph == false)
            {
                if (testObserver != null)
                {
                    var rtdInfo = new ReflexTestDataInfo();
                    rtdInfo.DisplayAsGraph = false;
                    rtdInfo.ReflexDetected = hasReflex;
                    rtdInfo.Earside = manualEarSide;
                    rtdInfo.Row = manualRow;
                    rtdInfo.Col = manualCol;
                    rtdInfo.TestType = testType;
                    rtdInfo.RtTestId = testIndex;
                    // isFirstTime is sent as it stands, which is false once any sample has arrived
                    // since the run started.
                    rtdInfo.IsFirstTime = this.isFirstTime;
                    rtdInfo.DeviationReflexCurve = deviation;
                    rtdInfo.MeanOfArea = meanOfArea;
                    
                    testObserver.SendMessageToControl(rtdInfo);
                    return;
                }
            }
            else
            {
                var rtdInfo = new ReflexTestDataInfo();
                rtdInfo.DisplayAsGraph = true;
                rtdInfo.ReflexDetected = hasReflex;
                rtdInfo.Earside = manualEarSide;
                rtdInfo.Row = manualRow;
                rtdInfo.Col = manualCol;
                rtdInfo.TestType = testType;
                rtdInfo.RtTestId = testIndex;
                rtdInfo.IsFirstTime = this.isFirstTime;
                rtdInfo.DeviationReflexCurve = deviation;
                rtdInfo.MeanOfArea = meanOfArea;

                if (testObserver != null) {
                    testObserver.SendMessageToControl(rtdInfo);
                    testObserver.TestDone(testIndex, 0);
                }
            }
        }

        /// <summary>
        /// Per-sample manual handler. Points are always sent with the manual cell's coordinates,
        /// whatever measurementCounter or colIndex hold.
        /// </summary>
        public void reflexMeas_NewManualMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (!isManualMode)
            {
                return;
            }

            NewReflexPressureLevelEvent?.Invoke((int)pressureLevel);

            // The pressure event above has already fired for this sample before it is skipped
            // here.
            if (time == 32700)
                return;

            // Samples are stored in manualRtdl. Pressure is written to the cell's last line on
            // manualEarSide.
            manualRtdl.ResultData.AddXYPoint(new XYPoint(time, impedance));

            var rtdInfo = new ReflexTestDataInfo();

            rtdInfo.SetReflexXYPoint(time, impedance);
            rtdInfo.Earside = manualEarSide;
            rtdInfo.Row = manualRow;
            rtdInfo.Col = manualCol;
            rtdInfo.TestType = testType;
            rtdInfo.RtTestId = testIndex;
            rtdInfo.IsFirstTime = isFirstTime;

            // The line looked up here gets the pressure, while the sample above went into
            // manualRtdl.
            var lastDataLine = GetDataLine(manualRow, manualCol, manualEarSide);
            if (isFirstTime)
            {
                lastDataLine.Pressure = pressureLevel;
            }

            isFirstTime = false;

            int stimEndTime = testSettings.ReflexAdvancedSettings.ReflexStimulusType == ReflexStimulusType.Ramped ? 1500 : 750;
            if (time < 100) sendLastPoint = true;

            // Up to stimEndTime, stimulus points are only sent and not stored. The first sample
            // after it stores one point at its own time and sends one at stimEndTime, so with 750
            // a sample at 760 stores (760, 0) and sends (750, 0).
            if (time <= stimEndTime)
            {
                rtdInfo.SetStimulusXYPoint(time, 0.0);
            }
            else
            {
                if (sendLastPoint)
                {
                    this.manualRtdl.AddStimulusXYPoint(new XYPoint(time, 0.0));
                    rtdInfo.SetStimulusXYPoint(stimEndTime, 0.0);
                    sendLastPoint = false;
                }
            }

            testObserver?.SendMessageToControl(rtdInfo);
        }

        /// <summary>
        /// Manual end of measurement. Errors are reported and nothing else happens.
        /// </summary>
        public void EndManualMeasurement(int errorCode)
        {
            if (!isManualMode)
            {
                return;
            }

            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
                return;
            }

            if (testObserver != null)
            {
                // -2 is passed to SubTestDone for a finished manual run, and isFirstTime is set
                // again only when an observer exists.
                testObserver.SubTestDone(-2);
                this.isFirstTime = true;
            }
        }

        /// <summary>
        /// The value is stored and, when a measurement exists, copied onto it at once.
        /// InitMeasurement and RunManualTest copy it onto each measurement they set up.
        /// </summary>
        public override bool ForcedStart
        {
            get
            {
                return this.forcedstart;
            }
            set
            {
                this.forcedstart = value;
                if (this.hwMeas != null)
                {
                    this.hwMeas.ForcedStart = this.ForcedStart;
                }
            }
        }

        /// <summary>
        /// Replaces the left ear copy directly. Later RunTest and InitMeasurement calls read levels
        /// and AutoRun from the new object.
        /// </summary>
        public StandardReflexSettings LeftTestSettings
        {
            get
            {
                return leftTestSettings;
            }
            set
            {
                leftTestSettings = value;
            }
        }
        public StandardReflexSettings RightTestSettings
        {
            get
            {
                return rightTestSettings;
            }
            set
            {
                rightTestSettings = value;
            }
        }

        #region Sync Data

        /// <summary>
        /// The getter is protected. Setting the ear resets the row counter and the StartTest flag,
        /// so the next RunTest begins again at row 0 for that ear.
        /// </summary>
        public override EarSide EarSide
        {
            protected get
            {
                return base.EarSide;
            }
            set
            {
                base.EarSide = value;
                this.isStartCalled = false;
                measurementCounter = -1;
            }
        }

        /// <summary>
        /// Sync-data end handler. Each finished measurement moves the grid row forward by one, and
        /// when all rows are done the StartTest flag is cleared while the counter stays at the row
        /// count.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
                return;
            }

            measurementCounter++;
            this.IsFirstTimeInNMFromSyncData = true;
            if (measurementCounter == testSettings.SubReflexSettingsList.Count)
            {
                this.isStartCalled = false;
            }
        }

        /// <summary>
        /// Sync-data start handler. It writes the start pressure into the last line of the cell for
        /// this level on the current ear.
        /// </summary>
        private void hwMeasurement_ReflexStart(double level, double pressure)
        {
            if (measurementCounter == -1)
            {
                measurementCounter = 0;
            }

            // A local column is used here, so a level of about zero writes to column 0 instead of
            // keeping the shared colIndex. Levels are truncated, so 85.6 maps to the column for
            // 85.
            int aColIndex = 0;
            if (Math.Abs(level) > 0.0001)
            {
                aColIndex = levelList.IndexOf((int)level);
            }

            if (aColIndex != -1)
            {
                if (EarSide == EarSide.L)
                {
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, aColIndex).GetLastDataLine() as ReflexTestDataLine).Pressure = pressure;
                }
                else
                {
                    (reflexMatrixDataRight.GetTestData(measurementCounter, aColIndex).GetLastDataLine() as ReflexTestDataLine).Pressure = pressure;
                }
            }
        }


        /// <summary>
        /// Sync-data end of a reflex. It records the result in the cell at the current row and in
        /// the column last set by the sync sample handler, and sends no observer messages.
        /// </summary>
        void EndOfSubReflexFromSyncData(bool reflexDetected, double meanOfArea, double deviation)
        {
            // A counter of -1, left by PrepareSyncDataChangeSide or an earlier reset, is read as
            // the first row.
            if (measurementCounter == -1)
            {
                measurementCounter = 0;
            }
            if (colIndex == -1)
            {
                return;
            }
            ReflexLabalMode hasReflex = reflexDetected ? ReflexLabalMode.Reflex : ReflexLabalMode.NoReflex;
            if (testSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
            {
                if (EarSide == EarSide.L)
                {
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, colIndex).GetLastDataLine() as ReflexTestDataLine).MeanOfArea = meanOfArea;
                    (reflexMatrixDataLeft.GetTestData(measurementCounter, colIndex).GetLastDataLine() as ReflexTestDataLine).DeviationReflexCurve = deviation;
                }
                else
                {
                    (reflexMatrixDataRight.GetTestData(measurementCounter, colIndex).GetLastDataLine() as ReflexTestDataLine).MeanOfArea = meanOfArea;
                    (reflexMatrixDataRight.GetTestData(measurementCounter, colIndex).GetLastDataLine() as ReflexTestDataLine).DeviationReflexCurve = deviation;
                }
            }
            if (EarSide == EarSide.L)
            {
                (reflexMatrixDataLeft.GetTestData(measurementCounter, colIndex).GetLastDataLine() as ReflexTestDataLine).ReflexDetected = hasReflex;
            }
            else
            {
                (reflexMatrixDataRight.GetTestData(measurementCounter, colIndex).GetLastDataLine() as ReflexTestDataLine).ReflexDetected = hasReflex;
            }
        }

        private void reflexMeas_NewMeasurementFromSyncData(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (measurementCounter == -1)
            {
                measurementCounter = 0;
            }

            if (Math.Abs(stimulusLevel) > 0.0001)
            {
                // A level not in levelList gives column -1, and such a sample is dropped.
                colIndex = levelList.IndexOf((int)stimulusLevel);
            }

            if (colIndex == -1)
            {
                return;
            }

            // Both ear matrices are looked up, but only the current ear's line is written, so the
            // cell must exist in both matrices.
            var leftTestDataLine = (reflexMatrixDataLeft.GetTestData(measurementCounter,colIndex).GetLastDataLine() as ReflexTestDataLine);
            var rightTestDataLine = (reflexMatrixDataRight.GetTestData(measurementCounter, colIndex).GetLastDataLine() as ReflexTestDataLine);

            int stimEndTime;
            if (testSettings.ReflexAdvancedSettings.ReflexStimulusType == ReflexStimulusType.Ramped)
            {
                stimEndTime = 1500;
            }
            else
            {
                stimEndTime = 750;
            }

            if (EarSide == EarSide.L)
            {
                leftTestDataLine.ResultData.AddXYPoint(new XYPoint(time, impedance));
            }
            else
            {
                rightTestDataLine.ResultData.AddXYPoint(new XYPoint(time, impedance));
            }

            // Stimulus points at 0.0 are stored up to stimEndTime only. No closing point is added
            // and nothing is sent to the observer.
            if (time <= stimEndTime)
            {
                if (EarSide == EarSide.L)
                {
                    leftTestDataLine.AddStimulusXYPoint(new XYPoint(time, 0.0));
                }
                else
                {
                    rightTestDataLine.AddStimulusXYPoint(new XYPoint(time, 0.0));
                }
            }
        }

        /// <summary>
        /// Prepares the grid of one ear for incoming sync data. It sets the earSide field directly,
        /// which leaves isStartCalled alone, resets the counter and gives every cell of that ear a
        /// fresh line carrying the stored test pressure.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            this.earSide = eSide;
            measurementCounter = -1;
            // Despite their names, the outer index walks the settings rows and the inner index
            // walks the level columns. Cells are addressed as (settings row, column), matching the
            // rest of the class.
            for (int col = 0; col < testSettings.SubReflexSettingsList.Count; col++)
            {
                for (int row = 0; row < numberOfCol; row++)
                {
                    ReflexTestDataLine data = new ReflexTestDataLine {earSide = EarSide};
                    if (earSide == EarSide.L)
                    {
                        data.Level = levelList[row];
                        data.Output = testSettings.SubReflexSettingsList[col].Output;
                        data.Stimulus = testSettings.SubReflexSettingsList[col].Stimulus;
                        data.ProbeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency;
                        data.Pressure = testSettings.TestPressure;
                        reflexMatrixDataLeft.GetTestData(col, row).ClearSideData(EarSide);
                        reflexMatrixDataLeft.GetTestData(col, row).AddTestDataLine(data);
                    }
                    else
                    {
                        data.Level = levelList[row];
                        data.Output = testSettings.SubReflexSettingsList[col].Output;
                        data.Stimulus = testSettings.SubReflexSettingsList[col].Stimulus;
                        data.ProbeToneFrequency = testSettings.ReflexAdvancedSettings.ProbeToneFrequency;
                        data.Pressure = testSettings.TestPressure;
                        reflexMatrixDataRight.GetTestData(col, row).ClearSideData(EarSide);
                        reflexMatrixDataRight.GetTestData(col, row).AddTestDataLine(data);
                    }
                }

            }
        }
        #endregion
    }
}
