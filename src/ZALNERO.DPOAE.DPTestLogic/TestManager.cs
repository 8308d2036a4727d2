/*
 * A single shared TestManager holds the ordered list of tests for a session. It wires each added
 * test's events to its own handlers and re-raises them to listeners. Start waits briefly for a
 * pending probe-check save and picks the first auto-run licensed test, unless SingleTest is set.
 * RunTest then checks licenses and primary output levels before running that test, and keeps any
 * level failure for GetStartError. When a test finishes or is stopped, its measured test lines
 * become analytic log entries sent through TestLoggerEvent. Norm data collections are loaded
 * lazily from XML files and looked up by guid.
 */
using System;
using System.Collections.Generic;  
using System.IO;
using System.Globalization;
using System.Linq;
using System.Threading;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using SELDAVEX.Common.DatabaseInterface;
using Logging.LogEntryIdentifiers;
using ZALNERO.SuiteCommon.SuiteLogic;

namespace ZALNERO.DPOAE.DPTestLogic
{
    public class TestManager : IList<Test>, ITestLogger
    {
        /// <summary>
        /// Records why a run could not start; the frequency is the displayed F2 whose primary level
        /// was above the allowed maximum.
        /// </summary>
        public class StartError
        {
            public StartErrorCause Cause;
            public int Frequency;

            public StartError()
            {
            }

            /// <summary>
            /// Used by CheckLevel, and always marks the cause as InsufficientHardware.
            /// </summary>
            public StartError(int frequency)
            {
                Cause = StartErrorCause.InsufficientHardware;
                Frequency = frequency;
            }

            /// <summary>
            /// Returns a new instance with the same field values, so GetStartError can hand out the
            /// error and then clear the stored one.
            /// </summary>
            public StartError Copy
            {
                get { return new StartError {Frequency = Frequency, Cause = Cause}; }
            }
        }

        /// <summary>
        /// Each read flips the stored flag before returning it, so successive reads alternate true,
        /// false, true, starting from true because the field starts false.
        /// </summary>
        public bool PassOnSimulate
        {
            get
            {
                passOnSimulate = !passOnSimulate;
                return passOnSimulate;
            }
        }

        /// <summary>
        /// False while a probe check is waiting to be saved: Start polls it for up to five seconds,
        /// and RunTest sets it false on real hardware and true in simulation or when a level check
        /// fails.
        /// </summary>
        public bool ProbeCheckSaved { get; set; }
        public bool SaveNextProbeCheck { get; set; }

        public IConfiguration Configuration { get; set; }

        /// <summary>
        /// Last level-check failure set by CheckLevel; it is read and cleared by GetStartError.
        /// </summary>
        private StartError starterror;

        /// <summary>
        /// Private, so instances come only from Instance; the manager starts with no selected test
        /// (index -1), in multi-test mode and with no pending probe-check save.
        /// </summary>
        private TestManager()
        {
            _testList = new List<Test>();
            testIndex = -1;
            SingleTest = false;
            ProbeCheckSaved = true;
            SaveNextProbeCheck = false;
        }

        /// <summary>
        /// Creates the manager on the first call and returns that same object on every later call.
        /// </summary>
        public static TestManager Instance()
        {
            return _instance ?? (_instance = new TestManager());
        }

        private static TestManager _instance;
        /// <summary>
        /// Static, so the list is shared by every reference to the manager; every IList member
        /// forwards to it.
        /// </summary>
        private static List<Test> _testList;
        /// <summary>
        /// Position of the selected test in _testList, or -1 when none; IsRunning, Stop, Pause,
        /// Resume and RunTest all act on the test at this position.
        /// </summary>
        private int testIndex;

        private Test currentTest;

        /// <summary>
        /// Recorded data of the running test for the current ear, chosen in RunTest; the done and
        /// stopped handlers read its measured test lines and status for logging.
        /// </summary>
        public RecordedData currentDataForLog;

        public event TestHandler TestChanged;
        public event EventHandler AllTestDone;
        public event TestHandler TestDone;
        public event TestHandler TestStarted;
        public event TestHandler TestStopped;
        public event ProbeStatusChangedHandler ProbeStatusChanged;
        public event UpdateTimeHandler UpdateTime;
        public event LevelExceededHandler LevelExceeded;
        public event NoiseLevelChangedHandler NoiseLevelChanged;

        private bool passOnSimulate;

        /// <summary>
        /// Receives one summary per logged action from DoAnalyticLog.
        /// </summary>
        public event Action<ITestSummaryClass> TestLoggerEvent;
        /// <summary>
        /// Ear applied to every test added to the list, and used by RunTest to pick which recorded
        /// data slot is logged.
        /// </summary>
        EarSide earSide;

        protected virtual void OnAllTestsDone(object sender, EventArgs e)
        {
            if (AllTestDone != null)
                AllTestDone(sender, e);
        }

        /// <summary>
        /// Handler for a test's Done event: notifies listeners, sends a final noise update and
        /// clears the pause state. Unless sync data is being prepared, it logs each measured line
        /// as an OAE entry with the overall pass or refer status.
        /// </summary>
        protected virtual void OnTestItemDone(object inTest, int errorCode, int probecorrelation, bool syncforcedstart)
        {
            if (inTest != null)
            {

                var test = (Test)inTest;
                // If bit 0x02 is set, listeners get TestStopped instead of TestDone; the logging
                // below still runs as a Measure action either way.
                if ((errorCode & 0x02) != 0) // stopped by user
                {
                    if (TestStopped != null)
                        TestStopped(test);
                }
                else
                {
                    if (TestDone != null)
                        TestDone(test);
                }
            }

            // Sends a fixed noise value with zero L1 and L2 once the item has finished.
            OnNoiseLevelChanged(-300, 0, 0);

            // A real measurement leaves a probe check to be saved next; a sync-data run does not.
            SaveNextProbeCheck = !isSyncData;

            IsPaused = false;

            if (!isSyncData) {
                //Create analytic data
                List<string> oaelist = new List<string>();
                // One entry per measured line: F2 rounded to a whole number and formatted with the
                // invariant culture (1999.6 becomes "2000"), plus L1, reliability, noise, DP level
                // and whether a DP was found.
                foreach (DPTestLine dpTestLine in currentDataForLog.Measured.TestLines)
                {
                    IOAELogger oAELogger = new OAEEntryClass();
                    oAELogger.Frequency = Math.Round(dpTestLine.F2, 0).ToString(CultureInfo.InvariantCulture);
                    oAELogger.Level = dpTestLine.L1;
                    oAELogger.Reliability = dpTestLine.Reliability;
                    oAELogger.Noise = dpTestLine.Noise;
                    oAELogger.Signal = dpTestLine.DpLevel;
                    oAELogger.Pass = dpTestLine.DPFound.ToString();
                    oaelist.Add(oAELogger.ToString);
                }
                //Logging
                DoAnalyticLog(LogAction.Measure, oaelist, GetStatusString((TestStatus)currentDataForLog.Measured.TestStatus), null);
            }
        }

        /// <summary>
        /// Builds one test summary from the configuration, current test, current protocol,
        /// hardware, last duration and the given entries, then passes it to TestLoggerEvent
        /// subscribers. While sync data is being prepared, only Calibrate actions are logged. With
        /// no hardware argument, the current test's hardware is used.
        /// </summary>
        public void DoAnalyticLog(LogAction action, List<string> oaelist, string pass, IGeneralHardware hardware = null)
        {
            try
            {
                if ((action != LogAction.Calibrate) && isSyncData)
                    return;
                if (hardware == null)
                    hardware = currentTest.Hardware;


                // Copies the event to a local, so the null check and the call use the same
                // delegate list.
                var TestLoggerDispatcher = TestLoggerEvent;
                if (TestLoggerDispatcher != null)
                {
                    ITestSummaryClass log = new Logging.TestSummaryClass
                    {
                        Suite = Configuration.SuiteName,
                        TestType = currentTest?.TestType.ToString(),
                        SuiteVersion = Configuration.BuildVersion.ToString(),
                        Module = "DPOAE",
                        ProtocolName = LogicManager.Instance().CurrentProtocol?.Name,
                        Hardware = hardware?.ProductName,
                        HardwareSerial = hardware?.Serial.ToString(),
                        Duration = durationForLog.ToString(),
                        Database = LogicManager.Instance().SuiteControl.Database?.DatabaseType.ToString(),
                        HardwareConnection = hardware?.ConnectionType.ToString(),
                        Action = action.ToString(),
                        Pass = pass,
                        OAEEntries = oaelist
                    };

                    TestLoggerDispatcher(log);
                }
            }
            catch (Exception)
            {
                // Any exception while building or dispatching the log is swallowed, except in the
                // Debug development state, where it is rethrown.
                if (Configuration.DevelopmentState == DevelopmentState.Debug)
                    throw;
            }
        }


        /// <summary>
        /// Flags are tested in the order pass, refer, abort, so a status with both the pass and
        /// refer bits yields "Pass"; a status with none of them yields an empty string.
        /// </summary>
        public string GetStatusString(TestStatus status)
        {
            if ((status & TestStatus.ResultPass) != 0)
                return "Pass";
            if ((status & TestStatus.ResultRefer) != 0)
                return "Refer";
            if ((status & TestStatus.Abort) != 0)
                return "Incomplete";
            return "";
        }

        protected virtual void OnProbeStatusChanged(ProbeStatus status)
        {
            if (ProbeStatusChanged != null)
                ProbeStatusChanged(status);
        }

        /// <summary>
        /// Keeps the latest time value as the duration written into the next analytic log, then
        /// forwards it.
        /// </summary>
        protected virtual void OnUpdateTime(long status)
        {
            durationForLog = status;

            if (UpdateTime != null)
                UpdateTime(status);
        }

        protected virtual void OnLevelExceeded()
        {
            if (LevelExceeded != null)
                LevelExceeded();
        }

        protected virtual void OnNoiseLevelChanged(int level, int currentL1, int currentL2)
        {
            if (NoiseLevelChanged != null)
                NoiseLevelChanged(level, currentL1, currentL2);
        }

        /// <summary>
        /// The sender is cast to Test, so only Test objects may raise Started.
        /// </summary>
        protected virtual void OnTestStarted(object sender, EventArgs e)
        {
            if (TestStarted != null)
                TestStarted((Test)sender);
        }

        /// <summary>
        /// Handler for a test's Stopped event: notifies listeners, clears the pause state and logs
        /// the measured lines as an Abort action. It does not check isSyncData itself;
        /// DoAnalyticLog drops non-Calibrate actions during sync.
        /// </summary>
        protected virtual void OnTestStopped(object sender, int errorCode, int probecorrelation, bool syncforcedstart)
        {
            if (TestStopped != null)
                TestStopped((Test)sender);

            IsPaused = false;
            //Create analytic data
            List <string> oaelist = new List<string>();
            foreach (DPTestLine dpTestLine in currentDataForLog.Measured.TestLines)
            {
                IOAELogger oAELogger = new OAEEntryClass();
                oAELogger.Frequency = Math.Round(dpTestLine.F2, 0).ToString(CultureInfo.InvariantCulture);
                oAELogger.Level = dpTestLine.L1;
                oAELogger.Reliability = dpTestLine.Reliability;
                oAELogger.Noise = dpTestLine.Noise;
                oAELogger.Signal = dpTestLine.DpLevel;
                oAELogger.Pass = dpTestLine.DPFound.ToString();
                oaelist.Add(oAELogger.ToString);
            }

            //Logging
            DoAnalyticLog(LogAction.Abort, oaelist, GetStatusString((TestStatus)currentDataForLog.Measured.TestStatus), null);
        }

        protected virtual void OnTestChanged(Test test)
        {
            if (TestChanged != null)
                TestChanged(test);
        }

        /// <summary>
        /// Reading looks up CurrentTest by test name, so it can differ from testIndex. The private
        /// setter stores the value and raises TestChanged only when it changes and lies inside the
        /// list; for example, setting -1 updates testIndex silently.
        /// </summary>
        public int Index
        {
            get { return IndexOf(CurrentTest); }
            private set
            {
                if (testIndex == value)
                    return;
                testIndex = value;
                if (value < 0 || value >= _testList.Count)
                    return;

                OnTestChanged(_testList[value]);
            }
        }

        /// <summary>
        /// Turns on sync-data mode, which suppresses measurement logging until the next Start, and
        /// passes the ear to each test through its own method instead of the EarSide setter.
        /// </summary>
        public void PrepareSyncDataChangeSide(EarSide eSide)
        {
            // change side without saving
            isSyncData = true;
            earSide = eSide;
            foreach (Test test in _testList)
            {
                test.PrepareSyncDataChangeSide(eSide);
            }
        }


        /// <summary>
        /// Setting pushes the ear to every test now in the list; tests added later get it in Add or
        /// Insert.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set {
                earSide = value;
                foreach (Test test in _testList) {
                    test.EarSide = value;
                }
            }
        }

        /// <summary>
        /// Maps the test type to its concrete test class; any type other than DpIo or DpGram
        /// throws.
        /// </summary>
        public static Test CreateTest(DpSessionManager sessionManager, TestType testType)
        {
            if (testType == TestType.DpIo)
                return new DpioTest(sessionManager);

            if (testType == TestType.DpGram)
                return new DpGramTest(sessionManager);

            throw new Exception("ZALNERO.DPOAE.DPTestLogic.TestManager.CreateTest : Unknown test type");
        }

        /// <summary>
        /// Setting a different test moves Index to the list's own position of that object (-1 if
        /// absent), which raises TestChanged only for a valid new position.
        /// </summary>
        public Test CurrentTest
        {
            get {
                return currentTest;
            }
            set
            {
                if (currentTest == value)
                    return;

                currentTest = value;
                Index = _testList.IndexOf(currentTest);
            }
        }

        /// <summary>
        ///     Currently running
        /// </summary>
        public bool IsRunning
        {
            get { return 0 <= testIndex && testIndex < _testList.Count && _testList[testIndex].IsRunning(); }
        }

        public bool IsPaused { get; private set; }
        /// <summary>
        /// Index restored by RunTest when a license check refuses the run, so the selection falls
        /// back to the test last started.
        /// </summary>
        int idxOfLastRunningTest;
        public bool IsHistoric { get; set; }
        public bool SingleTest { get; set; }
        public bool ForcedStart { get; set; }

        /// <summary>
        /// Filled on first use by LoadNormDataCollections.
        /// </summary>
        List<IDPNormDataCollection> normDataCollections;
        /// <summary>
        /// Guid used by GetNormData when no guid argument is given; while both are empty, the first
        /// collection is returned.
        /// </summary>
        string normdataGuid = "";
        public string NormDataGuid
        {
            set { normdataGuid = value; }
        }

        /// <summary>
        /// True from PrepareSyncDataChangeSide until the next Start; while set, finished tests
        /// neither log measurements nor request a probe-check save.
        /// </summary>
        bool isSyncData;
        /// <summary>
        /// Last value seen by OnUpdateTime, written into analytic logs as the duration.
        /// </summary>
        long durationForLog;
        /// <summary>
        /// Polls every 100 ms while a probe check is still being saved and carries on anyway once
        /// the limit passes. It then leaves sync-data mode, selects the next auto-run test and
        /// hands over to RunTest.
        /// </summary>
        public bool Start(Session selectedSession, bool clearData)
        {
            // wait max 5 sec for probe test data to save
            DateTime starttime = DateTime.Now;
            TimeSpan elapsed = DateTime.Now- starttime;
            while (!ProbeCheckSaved && (elapsed.TotalMilliseconds < 5000))
            {
                Thread.Sleep(100);
                elapsed = DateTime.Now - starttime;
            }

            isSyncData = false;
            FindNextTest();
            return RunTest(selectedSession, clearData);
        }

        /// <summary>
        /// Runs the test at testIndex after several gates, and each failing gate returns false. The
        /// selection and license gates also restore the last running index and raise AllTestDone.
        /// On success the session's hardware info is updated, the recorded data slot for the ear is
        /// picked, and the test starts.
        /// </summary>
        public bool RunTest(Session selectedSession, bool clearData)
        {
            // No selected test, for example after FindNextTest found none or consumed SingleTest.
            if (!(0 <= testIndex && testIndex < _testList.Count))
            {
                Index = idxOfLastRunningTest;
                OnAllTestsDone(this, new EventArgs());
                return false;
            }
            if (!LicenseHolder.Instance().HasLicense(_testList[testIndex].GetTestSettingsType()))
            {
                Index = idxOfLastRunningTest;
                OnAllTestsDone(this, new EventArgs());
                return false;
            }

            // In simulation the probe check counts as saved; on real hardware it is marked
            // pending, which makes the next Start wait.
            if (LogicManager.Instance().IsSimulated)
                ProbeCheckSaved = true;
            else
                ProbeCheckSaved = false;

            // Any positive result blocks the run.
            if (LicenseHolder.Instance().HasLicenseToFrequency(_testList[testIndex]) > 0)
            {
                // Geen toegang tot protocol/licensie's
                Index = idxOfLastRunningTest;
                OnAllTestsDone(this, new EventArgs());
                return false;
            }

            // Stamps the test with its list position as its id.
            if (testIndex >= 0 && testIndex < _testList.Count)
                _testList[testIndex].TestId = testIndex;

            if (clearData)
                _testList[testIndex].ClearData();

            idxOfLastRunningTest = testIndex;
            // Merges this test's hardware info into the session's existing hardware info.
            selectedSession.HardwareInfo = Tools.Aggregate(selectedSession.HardwareInfo, Tools.GetHardwareInfo(_testList[testIndex].Hardware));

            // Data[0] is taken for the left ear and Data[1] for any other side.
            if (earSide == EarSide.Left)
                currentDataForLog = selectedSession.Test[testIndex].Data[0];
            else
                currentDataForLog = selectedSession.Test[testIndex].Data[1];

            // check MaxOutputLevel
            var commonSettings = _testList[testIndex].GetTestSettings().CommonSettings;
            int maxl = 0;
            // For a DP-gram, each lower primary is F2 divided by the frequency ratio and
            // truncated: F2 4000 with ratio 1.22 gives 3278. L1 must fit at that frequency, and L2
            // (L1 minus the level relation, for example 65 - 10 = 55) must fit at F2.
            if (commonSettings.TestType == TestType.DpGram)
            {
                int levelindb = commonSettings.Level.Value;
                int level2indb = levelindb - commonSettings.LevelRelation;                
                foreach (Frequency frequency in commonSettings.Frequencies)
                {
                    int displayf = frequency.Value;
                    int lowerPrimary = (int)(displayf / commonSettings.FrequencyRatio);
                    
                    if (!CheckLevel(lowerPrimary, levelindb, displayf))
                    {
                        // Marks the probe check as saved so the next Start does not wait for a
                        // check that never ran; the reason stays in starterror for GetStartError.
                        ProbeCheckSaved = true;
                        return false;
                    }
                    if (!CheckLevel(displayf, level2indb, displayf))
                    {
                        ProbeCheckSaved = true;
                        return false;
                    }
                }
            }

            if (commonSettings.TestType == TestType.DpIo)
            {
                // For DP I/O only the highest L1 across the levels is checked, with 0 as the floor
                // when the list is empty, at the lower primary of the single F2.
                maxl = commonSettings.Levels.Select(l => l.Value).Concat(new int[] {maxl}).Max();

                int displayf = commonSettings.Frequency.Value;
                int lowerPrimary = (int)(displayf / commonSettings.FrequencyRatio);
                {
                    if (!CheckLevel(lowerPrimary, maxl, displayf))
                    {
                        ProbeCheckSaved = true;
                        return false;
                    }
                }
            }
            // AutoRun is cleared after starting, so on a later Start FindNextTest moves on to the
            // next auto-run test.
            _testList[testIndex].Run();
            _testList[testIndex].AutoRun = false;


            return true;
        }

        /// <summary>
        /// Hands out a copy of the last level failure and clears it, so a second call returns null.
        /// </summary>
        public StartError GetStartError()
        {            
            if (starterror == null)
                return null;
            StartError error = starterror.Copy;
            starterror = null;
            return error;
        }

        /// <summary>
        /// Applies the DP-gram level check only to the common settings of the last test in the
        /// protocol; other test types, or a protocol with no tests, pass. A failure also sets the
        /// start error.
        /// </summary>
        public bool CheckLevels(ProtocolSettings settings)
        {
            CommonSettings common = null;
            foreach (TestSettings t in settings.Tests)
            {
                common = t.CommonSettings;
            }
            if (common != null && common.TestType == TestType.DpGram)
            {
                int levelindb = common.Level.Value;
                int level2indb = levelindb - common.LevelRelation;
                foreach (Frequency frequency in common.Frequencies)
                {
                    int displayf = frequency.Value;
                    int lowerPrimary = (int)(displayf / common.FrequencyRatio);

                    if (!CheckLevel(lowerPrimary, levelindb, displayf))
                    {
                        return false;
                    }
                    if (!CheckLevel(displayf, level2indb, displayf))
                    {
                        return false;
                    }
                }
            }
            return true;            
        }


        /// <summary>
        /// Passes when the maximum output for the primary frequency is at least the requested
        /// level. Otherwise it records the displayed F2 in a new start error, replacing any earlier
        /// one.
        /// </summary>
        private bool CheckLevel(int frequency, int level, int displayF2)
        {
            if (DpSettingsDefaultValues.GetMaximal(frequency) >= level)
                return true;

            starterror = new StartError(displayF2);
            return false;
        }

        /// <summary>
        /// Assigns the same hardware to every test now in the list.
        /// </summary>
        public void SetIGeneralHardware(IGeneralHardware hw)
        {
            foreach (Test test in _testList)
                test.Hardware = hw;
        }
        
        /// <summary>
        ///     Stop running a test
        /// </summary>
        public void Stop()
        {
            // Does nothing when no valid test is selected or the selected one is not running.
            if (testIndex >= _testList.Count || testIndex < 0 || _testList.Count == 0)
                return;
            if (!_testList[testIndex].IsRunning())
                return;
            _testList[testIndex].Stop();

            IsPaused = false;
        }

        public void ResetLevelExceeded()
        {
            // ElementAtOrDefault gives null for -1 or an index past the end, so no separate range
            // check is needed.
            Test test = _testList.ElementAtOrDefault(testIndex);
            if (test == null || !test.IsRunning()) return;
            test.Continue();

            IsPaused = false;
        }

        /// <summary>
        /// IsPaused changes only when the selected test is running, so TogglePause leaves the state
        /// as it was otherwise.
        /// </summary>
        private void Pause()
        {
            if (!_testList[testIndex].IsRunning())
                return;
            _testList[testIndex].Pause();

            IsPaused = true;
        }

        private void Resume()
        {
            if (!_testList[testIndex].IsRunning())
                return;
            _testList[testIndex].Continue();

            IsPaused = false;
        }

        /// <summary>
        /// Switches between Pause and Resume based on IsPaused, which Stop, ResetLevelExceeded and
        /// the done and stopped handlers reset to false.
        /// </summary>
        public void TogglePause()
        {
            if (IsPaused)
                Resume();
            else
                Pause();
        }

        /// <summary>
        /// Forwarded to every test in the list, not only the selected one.
        /// </summary>
        public void SetRejectionLevel(int rejectionLevel)
        {
            foreach (Test test in _testList)
            {
                test.SetRejectionLevel(rejectionLevel);
            }
        }

        public void SetRejectionLevelOff(bool rejectionLevelOff)
        {
            foreach (Test test in _testList)
            {
                test.SetRejectionLevelOff(rejectionLevelOff);
            }
        }

        public void NextMeasurepoint()
        {
            if (testIndex < 0 || testIndex > _testList.Count - 1)
                return;
            _testList[testIndex].GotoNextMeasurepoint();
        }

        /// <summary>
        ///     Next frequency when current frequency is finished
        /// </summary>
        public void Skip()
        {
            // Acts on the test set through CurrentTest, not necessarily the one at testIndex.
            currentTest.SkipPoint();
        }

        /// <summary>
        /// For shuting down
        /// </summary>
        public void ShutDown()
        {
            if (testIndex < 0)
                return;
            if (!_testList[testIndex].IsRunning())
                return;
            // Detaches this manager's handlers before shutting the test down, so later done or
            // stopped events from it reach neither listeners nor the logger.
            RemoveEvents(_testList[testIndex]);
            _testList[testIndex].Shutdown();
        }

        /// <summary>
        /// In single-test mode the flag is consumed and no test is selected, so RunTest ends with
        /// AllTestDone. Otherwise the first test that is AutoRun and licensed becomes current, and
        /// TestChanged may fire twice: once from the Index setter and once directly.
        /// </summary>
        private void FindNextTest()
        {
            if (SingleTest)
            {
                SingleTest = false;
                testIndex = -1;
            }
            else
            {
                foreach (Test test in _testList)
                {
                    if (!test.AutoRun) continue;
                    if (!LicenseHolder.Instance().HasLicense(test, true)) continue;
                    Index = _testList.IndexOf(test);
                    OnTestChanged(test);
                    return;
                }

                // No candidate, so RunTest reports all tests done.
                testIndex = -1;
            }
        }
        
        /// <summary>
        /// Called by Add, Insert and the indexer; RemoveEvents undoes it for Clear, Remove,
        /// RemoveAt and ShutDown.
        /// </summary>
        private void SetEvents(Test test)
        {
            test.Done += OnTestItemDone;
            test.Started += OnTestStarted;
            test.Stopped += OnTestStopped;
            test.ProbeStatusChanged += OnProbeStatusChanged;
            test.UpdateTime += OnUpdateTime;
            test.LevelExceeded += OnLevelExceeded;
            test.NoiseLevelChanged += OnNoiseLevelChanged;
        }
        
        private void RemoveEvents(Test test)
        {
            test.Done -= OnTestItemDone;
            test.Started -= OnTestStarted;
            test.Stopped -= OnTestStopped;
            test.ProbeStatusChanged -= OnProbeStatusChanged;
            test.UpdateTime -= OnUpdateTime;
            test.LevelExceeded -= OnLevelExceeded;
            test.NoiseLevelChanged -= OnNoiseLevelChanged;
        }
        #region IList<Test> Members
        /// <summary>
        /// Matches by TestSettings.TestName rather than by reference, so a different Test object
        /// with the same name returns the first same-named position.
        /// </summary>
        public int IndexOf(Test item)
        {
            if (item != null)
                for (int i = 0; i < _testList.Count; i++)
                    if (_testList[i].TestSettings.TestName == item.TestSettings.TestName)
                        return i;
            return -1;
        }

        /// <summary>
        /// Null items are ignored; the new test takes the manager's ear and has its events wired
        /// before it is inserted.
        /// </summary>
        public void Insert(int index, Test item)
        {
            if (item == null) return;
            item.EarSide = earSide;
            SetEvents(item);
            _testList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            // Handlers are detached only for a valid index; an invalid one still reaches
            // List.RemoveAt.
            if (index < _testList.Count && index >= 0)
                RemoveEvents(_testList[index]);
            _testList.RemoveAt(index);
        }

        public Test this[int index]
        {
            get { return _testList[index]; }
            // Wires the incoming test's events before storing it; unlike Add, it does not set the
            // ear side or skip null.
            set
            {
                SetEvents(value);
                _testList[index] = value;
            }
        }

        public void Add(Test item)
        {
            if (item == null) return;
            item.EarSide = earSide;
            SetEvents(item);
            _testList.Add(item);
        }

        public void Clear()
        {
            foreach (Test t in _testList)
                RemoveEvents(t);
            _testList.Clear();
        }

        /// <summary>
        /// Uses the list's default equality, unlike IndexOf, which compares names.
        /// </summary>
        public bool Contains(Test item)
        {
            return _testList.Contains(item);
        }

        public void CopyTo(Test[] array, int arrayIndex)
        {
            _testList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _testList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Detaches handlers whether or not the item is in the list, then returns whether it was
        /// removed.
        /// </summary>
        public bool Remove(Test item)
        {
            RemoveEvents(item);
            return _testList.Remove(item);
        }

        public IEnumerator<Test> GetEnumerator()
        {
            return _testList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _testList.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Adds items one at a time through Add, so each test gets the ear side and event wiring,
        /// and nulls are skipped.
        /// </summary>
        public void AddRange(IEnumerable<Test> items)
        {
            foreach (Test f in items)
                Add(f);
        }



        /// <summary>
        /// Loads the collections on first read.
        /// </summary>
        public List<IDPNormDataCollection> NormDataCollections
        {
            get
            {
                if (normDataCollections == null)
                    LoadNormDataCollections();
                return normDataCollections;
            }
        }

        /// <summary>
        /// Reads every *.xml file in the NormData folder under the module data path; a missing
        /// folder leaves an empty list. Files whose load returns null are skipped, and any
        /// exception ends the scan, keeping the collections loaded so far.
        /// </summary>
        void LoadNormDataCollections()
        {
            string path = DpSettingsDefaultValues.ModuleDataPath + "\\NormData\\";
            
            normDataCollections = new List<IDPNormDataCollection>();

            var d = new DirectoryInfo(path);
            if (!Directory.Exists(path))
                return;

            try
            {
                foreach (FileInfo normDataFile in d.GetFiles("*.xml"))
                {
                    var nc = DPNormDataCollection.Load(normDataFile.FullName);
                    if (nc != null)
                        normDataCollections.Add(nc);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// An explicit guid takes priority over the stored NormDataGuid. With neither set, the
        /// first loaded collection is returned, or null if there is none; a guid with no matching
        /// collection also gives null.
        /// </summary>
        public IDPNormDataCollection GetNormData(string guid = "")
        {
            if (normDataCollections == null)
                LoadNormDataCollections();

            if (normdataGuid == "" && guid == "")
            {
                if (normDataCollections != null)
                    if (normDataCollections.Count > 0)
                        return normDataCollections[0];
                return null;
            }

            string searchGuid = normdataGuid;
            if (guid != "")
                searchGuid = guid;

            foreach (IDPNormDataCollection collection in normDataCollections)
            {
                if (searchGuid == collection.Guid)
                    return collection;
            }

            return null;
        }
    }
}
