using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Settings;
using IConfiguration = ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration;
using ISession = SELDAVEX.Common.DatabaseInterface.ISession;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// The logic of the impedance module: the loaded protocol and its tests, the session shown
    /// (the one being measured or a saved one), the tested ear, the client's age, the run of the
    /// protocol (the tests chosen to run, one after another) and manual control, the neutral
    /// (peak) pressures the tympanograms found and the reflex thresholds the reflex tests found,
    /// which later tests of the same ear start from.
    /// </summary>
    public sealed class LogicManager
    {
        private static readonly LogicManager instance = new LogicManager();

        private readonly TestManager testManager = TestManager.Instance();
        private readonly TestDataManager testDataManager = TestDataManager.Instance();
        private readonly SystemCreator systemCreator = new SystemCreator();
        private readonly List<DetectedReflexInfo> detectedReflexes = new List<DetectedReflexInfo>();
        private readonly Queue<int> runQueue = new Queue<int>();
        private IGeneralHardware hardware;
        private ISuiteLogic suiteControl;
        private EarSide earside = EarSide.Right;
        private bool manualMode;
        private Age clientAge;
        private AgeCategory clientAgeCategory = AgeCategory.Undefined;
        private ProtocolSettings savedActualSettings;
        private string savedActualReport = "";

        private LogicManager()
        {
            ViewState = TitanViewState.ActualSession;
            TestState = TitanTestState.Idle;
            CurrentSettingsIndex = -1;
            DoHandleKeyEvents = true;
            ManualVolumeTest = new ManualTympanometryTest();
        }

        /// <summary>
        /// The connection to the instrument was lost.
        /// </summary>
        public event LostConnection HwLostConnection;

        /// <summary>
        /// The last test of a protocol run has ended.
        /// </summary>
        public event ProtocolEnded ProtocolEndedEvent;

        /// <summary>
        /// The client's age category was set.
        /// </summary>
        public event AgeCategoryChanged AgeCategoryChanged;

        /// <summary>
        /// The single logic of the module.
        /// </summary>
        public static LogicManager Instance()
        {
            return instance;
        }

        /// <summary>
        /// The ear the tests measure.
        /// </summary>
        public EarSide Earside
        {
            get { return earside; }
            set
            {
                earside = value;
                testManager.EarSide = value;
            }
        }

        /// <summary>
        /// The session shown: the one being measured or a saved one.
        /// </summary>
        public TitanViewState ViewState { get; set; }

        /// <summary>
        /// Whether tests run, and how.
        /// </summary>
        public TitanTestState TestState { get; set; }

        /// <summary>
        /// The protocol of the session shown.
        /// </summary>
        public ProtocolSettings CurrentSettings { get; private set; }

        /// <summary>
        /// The test selected on the screen.
        /// </summary>
        public int CurrentSettingsIndex { get; set; }

        /// <summary>
        /// The name of the protocol of the session shown; empty without one.
        /// </summary>
        public string CurrentProtocolName
        {
            get { return CurrentSettings?.Name ?? ""; }
        }

        /// <summary>
        /// Whether the protocol runs as part of a combined (several modules) protocol.
        /// </summary>
        public bool CombinedProtocol { get; set; }

        /// <summary>
        /// Whether the tests are under manual control.
        /// </summary>
        public bool ManualMode
        {
            get { return manualMode; }
            set
            {
                manualMode = value;
                if (value)
                {
                    HasBeenInManualMode = true;
                }
                testManager.SetManual(value);
                TestObserver.Instance.SetManualMode(value);
            }
        }

        /// <summary>
        /// Whether manual control was used in the current session.
        /// </summary>
        public bool HasBeenInManualMode { get; set; }

        /// <summary>
        /// Whether the protocol shown was changed and not saved.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Whether the screen handles its hot keys.
        /// </summary>
        public bool DoHandleKeyEvents { get; set; }

        /// <summary>
        /// Whether the controls of a saved session drop settings they keep for the current one.
        /// </summary>
        public bool DisposeAllControlls { get; set; }

        /// <summary>
        /// Whether the tests start without waiting for a seal.
        /// </summary>
        public bool ForcedStart
        {
            get { return testManager.ForcedStart; }
            set { testManager.SetForcedStart(value); }
        }

        /// <summary>
        /// The neutral (peak) pressure of the left ear's last tympanogram, in daPa; the reflex
        /// tests measure at it.
        /// </summary>
        public double NeutralTympLeft { get; set; }

        /// <summary>
        /// The neutral (peak) pressure of the right ear's last tympanogram, in daPa.
        /// </summary>
        public double NeutralTympRight { get; set; }

        /// <summary>
        /// The manual ear-canal volume measurement the manual controls run.
        /// </summary>
        public ManualTympanometryTest ManualVolumeTest { get; }

        /// <summary>
        /// Whether the client's age category is known.
        /// </summary>
        public bool AgeCategoryIsValid
        {
            get { return clientAgeCategory != AgeCategory.Undefined; }
        }

        #region suite and instrument

        public void SetSuiteControl(ISuiteLogic suite)
        {
            suiteControl = suite;
        }

        public ISuiteLogic GetSuiteControl()
        {
            return suiteControl;
        }

        /// <summary>
        /// The instrument the tests measure with; null without one.
        /// </summary>
        public void SetHardware(IGeneralHardware hw)
        {
            if (hardware != null)
            {
                hardware.ConnectionLost -= OnConnectionLost;
            }
            hardware = hw;
            if (hardware != null)
            {
                hardware.ConnectionLost += OnConnectionLost;
            }
            foreach (Test test in testManager.TestList)
            {
                test.Hardware = hw;
            }
            ManualVolumeTest.Hardware = hw;
        }

        public IGeneralHardware GetIGeneralHardware()
        {
            return hardware;
        }

        public ConnectionType GetConnectionType()
        {
            return hardware?.ConnectionType ?? ConnectionType.None;
        }

        public bool IsConnected()
        {
            return hardware != null && hardware.Connected;
        }

        /// <summary>
        /// Whether the suite runs on the simulated instrument.
        /// </summary>
        public bool IsSimulatiomHardware()
        {
            return suiteControl?.SimulationModeControl != null && suiteControl.SimulationModeControl.IsSimulationMode;
        }

        private void OnConnectionLost()
        {
            runQueue.Clear();
            TestState = TitanTestState.Stopped;
            HwLostConnection?.Invoke();
        }

        /// <summary>
        /// The module's ear for the instrument's side.
        /// </summary>
        public EarSide ConvertSuiteEarSideToImpEarSide(ZALNERO.Common.GeneralHardware.DeviceSync.Side side)
        {
            return side == ZALNERO.Common.GeneralHardware.DeviceSync.Side.Left ? EarSide.Left : EarSide.Right;
        }

        #endregion

        #region client age

        /// <summary>
        /// Takes the client's birth date; the age category follows from it.
        /// </summary>
        public void SetClientBirthDate(DateTime birthDate)
        {
            clientAge = new Age(birthDate);
            SetClientAgeCategory(clientAge.AgeCategory);
        }

        /// <summary>
        /// The client's age; today's age of a client born today when no birth date was given.
        /// </summary>
        public Age GetClientAge()
        {
            return clientAge ?? new Age(DateTime.Now);
        }

        public AgeCategory GetClientAgeCategory()
        {
            return clientAgeCategory;
        }

        /// <summary>
        /// Sets the client's age category (from the birth date or chosen by the operator).
        /// </summary>
        public void SetClientAgeCategory(AgeCategory category)
        {
            clientAgeCategory = category;
            clientAge?.UpdateAgeCategory(category);
            AgeCategoryChanged?.Invoke(category);
        }

        #endregion

        #region protocol

        /// <summary>
        /// The settings of the test at the index: the ones its logic runs with, else the
        /// protocol's; null outside the protocol.
        /// </summary>
        public TestSettings GetTestSettings(int index)
        {
            Test test = testManager.GetTest(index);
            if (test?.GetTestSettings() != null)
            {
                return test.GetTestSettings();
            }
            return CurrentSettings?.GetTest(index);
        }

        public int GetNumberOfTests()
        {
            return testManager.TestList.Count;
        }

        /// <summary>
        /// Loads the saved protocol of the name for the current session. With newSession the test
        /// data starts empty; otherwise the data of tests at the same places is kept.
        /// </summary>
        public void LoadSelectedProtocol(string protocolName, bool newSession)
        {
            ProtocolSettings settings = ProtocolSettingsHolder.Instance().GetProtocolSettings(protocolName);
            if (settings == null)
            {
                return;
            }
            StopAllTests();
            ProtocolSettings copy = settings.Clone();
            if (newSession || testDataManager.GetTestDataList().Count == 0)
            {
                CreateSystem(copy);
            }
            else
            {
                CreateTemporarySystem(copy);
            }
            ViewState = TitanViewState.ActualSession;
            TestState = TitanTestState.Ready;
            ProtocolSettingsHolder.Instance().CurrentProtocolSettings = copy;
            if (!string.IsNullOrEmpty(copy.GUID))
            {
                ProtocolSettingsHolder.Instance().LastActiveProtocol = copy.Guid;
                ProtocolSettingsHolder.Instance().UpdateLastActiveProtocol(copy.Guid);
            }
            SettingObserver.Instance().LoadProtocol(copy.Name);
        }

        /// <summary>
        /// Loads the given protocol (a changed copy of the current one, a combined protocol's)
        /// for the current session; the data of tests at the same places is kept.
        /// </summary>
        public void LoadSelectedProtocol(ProtocolSettings settings)
        {
            if (settings == null)
            {
                return;
            }
            StopAllTests();
            CreateTemporarySystem(settings);
            ViewState = TitanViewState.ActualSession;
            TestState = TitanTestState.Ready;
            SettingObserver.Instance().LoadProtocol(settings.Name);
        }

        /// <summary>
        /// The test chosen (or not) to run when the protocol is started.
        /// </summary>
        public void AutoRunCheckBoxChanged(int index, bool autoRun)
        {
            if (0 <= index && index < testManager.AutoRunList.Count)
            {
                testManager.AutoRunList[index] = autoRun;
            }
        }

        /// <summary>
        /// Whether any test is chosen to run.
        /// </summary>
        public bool HasMoreSelectedAutoRunTest()
        {
            return testManager.AutoRunList.Any(autoRun => autoRun);
        }

        private void CreateSystem(ProtocolSettings settings)
        {
            CurrentSettings = settings;
            TestManager tm = testManager;
            TestDataManager tdm = testDataManager;
            systemCreator.CreateSystem(settings, ref tm, ref tdm);
            PrepareTests();
        }

        private void CreateTemporarySystem(ProtocolSettings settings)
        {
            CurrentSettings = settings;
            TestManager tm = testManager;
            TestDataManager tdm = testDataManager;
            systemCreator.CreateTemporarySystem(ref settings, ref tm, ref tdm);
            PrepareTests();
        }

        /// <summary>
        /// Builds the tests of the protocol onto test data that is already there (a saved session
        /// or the current one brought back), leaving the data as it is.
        /// </summary>
        private void AttachSystem(ProtocolSettings settings)
        {
            CurrentSettings = settings;
            testManager.ClearAll();
            int index = 0;
            foreach (TestSettings testSettings in settings.TestsList)
            {
                Test test = TestManager.CreateTest(testSettings.Testtype);
                test.SetTestSettings(testSettings.Clone());
                test.TestID = index;
                test.TestObserver = TestObserver.Instance;
                testManager.TestList.Add(test);
                testManager.AutoRunList.Add(testSettings.AutoRun);
                TestData data = testDataManager.GetTestData(index);
                if (data != null)
                {
                    test.SetTestDataFromActual(data);
                }
                index++;
            }
            PrepareTests();
        }

        private void PrepareTests()
        {
            foreach (Test test in testManager.TestList)
            {
                test.Hardware = hardware;
                test.EarSide = earside;
                test.IsManualMode = manualMode;
            }
            CurrentSettingsIndex = testManager.TestList.Count > 0 ? 0 : -1;
        }

        #endregion

        #region running

        /// <summary>
        /// Whether a test runs or a protocol run is under way.
        /// </summary>
        public bool IsRunnig()
        {
            return TestState == TitanTestState.Running || testManager.TestList.Any(test => test.IsRunning());
        }

        /// <summary>
        /// Whether the test at the index is running (false for an index without a test).
        /// </summary>
        public bool IsRunnig(int index)
        {
            return testManager.GetTest(index)?.IsRunning() ?? false;
        }

        /// <summary>
        /// Starts the tests chosen to run, one after another (the selected test when none is
        /// chosen); when tests run, stops them.
        /// </summary>
        public void Start()
        {
            if (IsRunnig())
            {
                StopAllTests();
                return;
            }
            runQueue.Clear();
            for (int i = 0; i < testManager.AutoRunList.Count; i++)
            {
                if (testManager.AutoRunList[i])
                {
                    runQueue.Enqueue(i);
                }
            }
            if (runQueue.Count == 0 && testManager.GetTest(CurrentSettingsIndex) != null)
            {
                runQueue.Enqueue(CurrentSettingsIndex);
            }
            RunNextTest();
        }

        private void RunNextTest()
        {
            if (runQueue.Count == 0)
            {
                return;
            }
            int index = runQueue.Dequeue();
            Test test = testManager.GetTest(index);
            testManager.CurrentTestIndex = index;
            testDataManager.CurrentTestIndex = index;
            CurrentSettingsIndex = index;
            TestState = TitanTestState.Running;
            test.Hardware = hardware;
            test.EarSide = earside;
            test.IsManualMode = false;
            test.TestState = TitanTestState.Running;
            testManager.MarkTestStart();
            test.InitTest();
            test.RunTest();
        }

        /// <summary>
        /// A sub-test (a reflex row, a sweep) of the test at the index has ended: the test goes on
        /// with its next one, unless the tests were stopped. The end of a manual stimulus (-2) is
        /// no sub-test of a run: nothing follows it.
        /// </summary>
        public void EndOfSubTest(int testIndex, int subIndex)
        {
            Test test = testManager.GetTest(testManager.CurrentTestIndex) ?? testManager.GetTest(testIndex);
            if (test == null || subIndex == -2 || (TestState != TitanTestState.Running && TestState != TitanTestState.ManualControl))
            {
                return;
            }
            test.EndOfSubTest(subIndex);
        }

        /// <summary>
        /// The test at the index has ended: the next test chosen to run starts; after the last,
        /// the protocol run ends.
        /// </summary>
        public void EndOfTest(int index)
        {
            Test test = testManager.GetTest(index);
            if (test != null && test.TestState == TitanTestState.Running)
            {
                test.TestState = TitanTestState.Idle;
            }
            if (TestState == TitanTestState.ManualControl)
            {
                return;
            }
            IsDirty = true;
            testManager.DoAnalyticLog(LogAction.EndOfTest);
            if (TestState == TitanTestState.Running && runQueue.Count > 0)
            {
                RunNextTest();
                return;
            }
            if (TestState == TitanTestState.Running)
            {
                TestState = TitanTestState.Test;
                ProtocolEndedEvent?.Invoke();
            }
        }

        /// <summary>
        /// Stops every running test; the protocol run ends.
        /// </summary>
        public void StopAllTests()
        {
            runQueue.Clear();
            if (TestState == TitanTestState.Running || TestState == TitanTestState.ManualControl)
            {
                TestState = TitanTestState.Stopped;
            }
            bool stopped = false;
            foreach (Test test in testManager.TestList)
            {
                if (test.IsRunning())
                {
                    test.TestState = TitanTestState.Stopped;
                    test.Stop();
                    stopped = true;
                }
            }
            if (ManualVolumeTest.IsRunnig())
            {
                ManualVolumeTest.Stop();
            }
            if (stopped)
            {
                testManager.DoAnalyticLog(LogAction.TestStopped);
            }
        }

        /// <summary>
        /// The operator lets the paused test at the index go on.
        /// </summary>
        public void ContinueTest(int index)
        {
            testManager.GetTest(index)?.ContinueTest();
        }

        /// <summary>
        /// The operator stops the paused test at the index.
        /// </summary>
        public void NotContinueTest(int index, int subIndex)
        {
            Test test = testManager.GetTest(index);
            test?.NotContinueTest(subIndex);
            // The tube tests leave the stop to the logic: the tests stop at the declined step, and
            // the screen hears that the test is done.
            if (test != null && (test.TestType == TestType.Etf1 || test.TestType == TestType.Etf2 || test.TestType == TestType.Etf3))
            {
                StopAllTests();
                test.TestObserver?.TestDone(index, test.SubIndex);
            }
        }

        /// <summary>
        /// Hands the information of a manual step to the test at the index.
        /// </summary>
        public void SetManualTestInfo(int index, object info)
        {
            testManager.SetManualTestInfo(index, info);
        }

        /// <summary>
        /// Hands other information (the pressure display's wishes) to the test at the index.
        /// </summary>
        public void SetTestInfo(int index, object info)
        {
            testManager.GetTest(index)?.SetTestInfo(info);
        }

        /// <summary>
        /// Starts the selected test under manual control.
        /// </summary>
        public void RunManualTest(bool forcedStart)
        {
            Test test = testManager.GetTest(CurrentSettingsIndex);
            if (test == null)
            {
                return;
            }
            testManager.CurrentTestIndex = CurrentSettingsIndex;
            testDataManager.CurrentTestIndex = CurrentSettingsIndex;
            test.Hardware = hardware;
            test.EarSide = earside;
            test.IsManualMode = true;
            test.ForcedStart = forcedStart && testManager.ForcedStart;
            test.TestState = TitanTestState.ManualControl;
            TestState = TitanTestState.ManualControl;
            test.RunManualTest();
        }

        /// <summary>
        /// Stops the test under manual control.
        /// </summary>
        public void StopManualTest()
        {
            Test test = testManager.GetTest(testManager.CurrentTestIndex);
            if (test != null && test.IsManualMode)
            {
                test.StopManualTest();
                test.TestState = TitanTestState.Stopped;
            }
            if (TestState == TitanTestState.ManualControl)
            {
                TestState = TitanTestState.Stopped;
            }
        }

        /// <summary>
        /// Whether the manual ear-canal volume measurement runs.
        /// </summary>
        public bool IsManualVolumeMeasurementTestRunning()
        {
            return ManualVolumeTest.IsRunnig();
        }

        /// <summary>
        /// Stops the tests and lets go of the instrument's measurements; the observers are told
        /// the module closes. Observers that close the logic in turn (the module's screen does)
        /// find it closing and are not told again.
        /// </summary>
        public void Close()
        {
            if (closing)
            {
                return;
            }

            closing = true;
            try
            {
                StopAllTests();
                StopManualTest();
                TestObserver.Instance.Close();
            }
            finally
            {
                closing = false;
            }
        }

        /// <summary>Whether <see cref="Close"/> is telling the observers.</summary>
        private bool closing;

        #endregion

        #region reflex thresholds

        /// <summary>
        /// Keeps a reflex found by a reflex test; the same reflex (ear, output, stimulus,
        /// criteria, steps and level) is kept once.
        /// </summary>
        public void AddDetectedReflex(DetectedReflexInfo info)
        {
            lock (detectedReflexes)
            {
                if (!detectedReflexes.Any(r => r.IsEqual(info.EarSide, info.Output, info.Stimulus, info.TestStopCriteria, info.IncreaseLevel, info.StartLevel)
                                            && r.DetectedReflexLevel == info.DetectedReflexLevel))
                {
                    detectedReflexes.Add(info);
                }
            }
        }

        /// <summary>
        /// Forgets the reflexes found at the ear, output, stimulus and level of the given one.
        /// </summary>
        public void RemoveDetectedReflex(DetectedReflexInfo info)
        {
            lock (detectedReflexes)
            {
                detectedReflexes.RemoveAll(r => r.EarSide == info.EarSide && r.Output == info.Output
                                                && r.Stimulus == info.Stimulus && r.DetectedReflexLevel == info.DetectedReflexLevel);
            }
        }

        /// <summary>
        /// The reflex threshold of the ear, output and stimulus: the lowest level a reflex was
        /// found at by a test with these criteria and level step that started at or below the
        /// given level; -1 when none was found.
        /// </summary>
        public int GetDetectedReflex(EarSide ear, Output output, Stimulus stimulus, TestStopCriteria criteria, int increaseLevel, int startLevel)
        {
            lock (detectedReflexes)
            {
                List<int> levels = detectedReflexes
                    .Where(r => r.HasDetectedReflex(ear, output, stimulus, criteria, increaseLevel, startLevel))
                    .Select(r => r.DetectedReflexLevel)
                    .ToList();
                return levels.Count == 0 ? -1 : levels.Min();
            }
        }

        #endregion

        #region sessions

        /// <summary>
        /// Empties the test data of the current session.
        /// </summary>
        public void ClearAll()
        {
            testDataManager.CleanAll();
            testDataManager.Report = "";
            lock (detectedReflexes)
            {
                detectedReflexes.Clear();
            }
            NeutralTympLeft = 0;
            NeutralTympRight = 0;
            HasBeenInManualMode = false;
            IsDirty = false;
        }

        /// <summary>
        /// Keeps the current session (its protocol and data) aside while a saved session is shown.
        /// </summary>
        public void SaveActualSessionLocal()
        {
            if (ViewState != TitanViewState.ActualSession || CurrentSettings == null)
            {
                return;
            }
            savedActualSettings = CurrentSettings;
            savedActualReport = testDataManager.Report;
            testDataManager.SavedActualSessionTestData();
        }

        /// <summary>
        /// Shows the current session again; true when a kept one was brought back, false when
        /// there is none (the caller then loads a protocol).
        /// </summary>
        public bool LoadActualSession()
        {
            if (ViewState == TitanViewState.ActualSession)
            {
                return CurrentSettings != null;
            }
            StopAllTests();
            ViewState = TitanViewState.ActualSession;
            if (savedActualSettings == null)
            {
                return false;
            }
            testDataManager.LoadSavedActualSessiontestData();
            testDataManager.Report = savedActualReport;
            TestState = TitanTestState.Ready;
            AttachSystem(savedActualSettings);
            savedActualSettings = null;
            return true;
        }

        /// <summary>
        /// Shows a saved session: its tests and data, with the protocol they were measured with.
        /// </summary>
        public void Load(ISession session)
        {
            StopAllTests();
            testDataManager.Load(session);
            testDataManager.Report = session?.Report ?? "";
            var settings = new ProtocolSettings
            {
                Name = session?.Protocol?.Name ?? session?.Name ?? "",
                ReadOnly = true
            };
            foreach (TestSettings testSettings in testDataManager.GetTestSettings())
            {
                settings.TestsList.Add(testSettings);
            }
            ViewState = TitanViewState.HistoricSession;
            TestState = TitanTestState.Ready;
            AttachSystem(settings);
        }

        /// <summary>
        /// Writes the report of the saved session shown back into it.
        /// </summary>
        public void UpdateHistoricSession(ISession session)
        {
            if (session == null)
            {
                return;
            }
            session.Report = testDataManager.Report;
            session.Save(true);
        }

        /// <summary>
        /// Fills the session with the current session: its protocol, report and tests (the data
        /// of every test when any test has data).
        /// </summary>
        public void Save(ISession session, IConfiguration configuration, bool export)
        {
            session.ModuleId = ModuleId.Impedance.ToGuid();
            session.CreateDate = DateTime.Now;
            session.Name = CurrentProtocolName;
            session.Report = testDataManager.Report;
            if (session.Protocol != null && CurrentSettings != null)
            {
                session.Protocol.Name = CurrentSettings.Name;
                session.Protocol.ModuleId = session.ModuleId;
                XmlDocument document = XmlHelper.CreateDocument("Protocol");
                CurrentSettings.SaveToXML(document.DocumentElement);
                session.Protocol.Settings = System.Text.Encoding.UTF8.GetBytes(document.OuterXml);
            }
            testDataManager.Save(session, export);
            IsDirty = false;
        }

        /// <summary>
        /// The session filled with the current session.
        /// </summary>
        public ISession GetIsession(ISession session, IConfiguration configuration, bool export)
        {
            Save(session, configuration, export);
            return session;
        }

        #endregion

        #region instrument protocols

        /// <summary>
        /// Writes the protocol's tests and their measurements into the instrument's protocol.
        /// </summary>
        public void GetProtocolSetup(string protocolName, ZALNERO.Common.GeneralHardware.DeviceSync.IProtocol protocol)
        {
            systemCreator.GetProtocolSetup(protocolName, protocol, hardware);
        }

        /// <summary>
        /// Gives the tests of an instrument session their measurements, to take its data.
        /// </summary>
        public void PrepareSyncData(ZALNERO.Common.GeneralHardware.DeviceSync.ISession session)
        {
            TestManager tm = testManager;
            systemCreator.PrepareSyncData(session, ref tm, hardware);
        }

        /// <summary>
        /// The instrument session's data goes to the given ear.
        /// </summary>
        public void PrepareSyncDataChangeSide(ZALNERO.Common.GeneralHardware.DeviceSync.Side side)
        {
            Earside = ConvertSuiteEarSideToImpEarSide(side);
            foreach (Test test in testManager.TestList)
            {
                test.PrepareSyncDataChangeSide(earside);
            }
        }

        #endregion
    }
}
