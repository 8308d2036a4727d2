using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// The tests of the loaded protocol, one <see cref="Test"/> a protocol test in protocol order,
    /// with the run list (which tests run when started), the tested ear and the test that runs now.
    /// It passes manual settings and the forced start to the tests and reports finished test
    /// actions to the suite's test logger.
    /// </summary>
    public sealed class TestManager : ITestLogger
    {
        private static readonly TestManager instance = new TestManager();

        private readonly List<Test> testList = new List<Test>();
        private readonly List<bool> autoRunList = new List<bool>();
        private EarSide earSide = EarSide.Right;
        private bool forcedStart;
        private bool manual;
        private DateTime testStarted = DateTime.Now;

        private TestManager()
        {
            CurrentTestIndex = -1;
        }

        /// <summary>
        /// A test in manual mode has a new desired pressure.
        /// </summary>
        public event NewManualPressureDelegate NewManualPressure;

        /// <summary>
        /// Raised with the summary of a test action, for the suite's analytics.
        /// </summary>
        public event Action<ITestSummaryClass> TestLoggerEvent;

        /// <summary>
        /// The single test manager of the module.
        /// </summary>
        public static TestManager Instance()
        {
            return instance;
        }

        /// <summary>
        /// The tests of the protocol, in protocol order.
        /// </summary>
        public List<Test> TestList
        {
            get { return testList; }
        }

        /// <summary>
        /// Whether each test of the protocol is chosen to run when the protocol is started.
        /// </summary>
        public List<bool> AutoRunList
        {
            get { return autoRunList; }
        }

        /// <summary>
        /// The test that runs (or ran last); -1 before any.
        /// </summary>
        public int CurrentTestIndex { get; set; }

        /// <summary>
        /// The ear the tests measure; every test of the protocol is set to it.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                foreach (Test test in testList)
                {
                    test.EarSide = value;
                }
            }
        }

        /// <summary>
        /// Whether the tests run under manual control.
        /// </summary>
        public bool IsManual
        {
            get { return manual; }
        }

        /// <summary>
        /// Whether the next start waits for no seal (forced start).
        /// </summary>
        public bool ForcedStart
        {
            get { return forcedStart; }
        }

        /// <summary>
        /// The logic of a test type. The reflex test and the reflex growth (auto search) test share
        /// one logic; its settings tell them apart.
        /// </summary>
        public static Test CreateTest(TestType testType)
        {
            switch (testType)
            {
                case TestType.Tympanometry:
                    return new TympanometryTest();
                case TestType.ReflexFixedIntensity:
                case TestType.ReflexGrowth:
                    return new ReflexGrowthTest();
                case TestType.ReflexDecay:
                    return new ReflexDecayTest();
                case TestType.ReflexLatency:
                    return new ReflexLatencyTest();
                case TestType.Etf1:
                    return new ETF1Test();
                case TestType.Etf2:
                    return new ETF2Test();
                case TestType.Etf3:
                    return new ETF3Test();
                case TestType.SweptProbeTone:
                    return new SweptProbeToneTest();
                case TestType.Pause:
                    return new PauseTest();
                case TestType.WideBandTympanometry:
                    return new WideBandTympanometryTest();
                case TestType.WideBandAbsorbance:
                    return new WideBandAbsorbanceTest();
                case TestType.WideBandReflex:
                    return new WideBandReflexTest();
                case TestType.ESRT:
                    return new ESRTTest();
                default:
                    throw new ArgumentOutOfRangeException(nameof(testType), testType, "No test logic for this test type");
            }
        }

        /// <summary>
        /// Removes all tests and their run flags.
        /// </summary>
        public void ClearAll()
        {
            testList.Clear();
            autoRunList.Clear();
            CurrentTestIndex = -1;
        }

        /// <summary>
        /// The test at the index, or null outside the protocol.
        /// </summary>
        public Test GetTest(int index)
        {
            return 0 <= index && index < testList.Count ? testList[index] : null;
        }

        /// <summary>
        /// The test types of the protocol, in protocol order.
        /// </summary>
        public List<TestType> GetTypeList()
        {
            return testList.Select(t => t.GetTestSettings() != null ? t.GetTestSettings().Testtype : t.TestType).ToList();
        }

        /// <summary>
        /// Hands the information of a manual step (a pressure, a level, a cell) to the test.
        /// </summary>
        public void SetManualTestInfo(int index, object info)
        {
            Test test = GetTest(index);
            if (test == null)
            {
                return;
            }
            test.SetManualTestInfo(info);
            if (test is TympanometryTest && info is ManualTestInfo.ManualTympTestInfo)
            {
                NewManualPressure?.Invoke(test);
            }
        }

        /// <summary>
        /// Sets whether the next started tests wait for no seal.
        /// </summary>
        public void SetForcedStart(bool forced)
        {
            forcedStart = forced;
            foreach (Test test in testList)
            {
                test.ForcedStart = forced;
            }
        }

        /// <summary>
        /// Sets the sub-test a manual run of the test continues with.
        /// </summary>
        public void SetSubIndex(int index, int subIndex)
        {
            Test test = GetTest(index);
            if (test != null)
            {
                test.SubIndex = subIndex;
            }
        }

        /// <summary>
        /// Switches every test between manual control and the protocol run.
        /// </summary>
        public void SetManual(bool isManual)
        {
            manual = isManual;
            foreach (Test test in testList)
            {
                test.IsManualMode = isManual;
            }
        }

        /// <summary>
        /// Whether a test after the current one is chosen to run.
        /// </summary>
        public bool HasMoreTestsToRun()
        {
            return NextTestToRun(CurrentTestIndex) != -1;
        }

        /// <summary>
        /// The first test after the given index that is chosen to run, or -1.
        /// </summary>
        public int NextTestToRun(int afterIndex)
        {
            for (int i = Math.Max(afterIndex + 1, 0); i < autoRunList.Count; i++)
            {
                if (autoRunList[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Marks the start of the current test, for the duration the test logger reports.
        /// </summary>
        public void MarkTestStart()
        {
            testStarted = DateTime.Now;
        }

        /// <summary>
        /// Reports a test action of the current test to the suite's test logger.
        /// </summary>
        public void DoAnalyticLog(LogAction action)
        {
            Action<ITestSummaryClass> dispatcher = TestLoggerEvent;
            if (dispatcher == null)
            {
                return;
            }
            Test test = GetTest(CurrentTestIndex);
            LogicManager logic = LogicManager.Instance();
            var hardware = logic.GetIGeneralHardware();
            ITestSummaryClass summary = new Logging.TestSummaryClass
            {
                Module = "Impedance",
                TestType = test?.GetTestSettingsType().ToString(),
                ProtocolName = logic.CurrentProtocolName,
                Hardware = hardware?.ProductName,
                HardwareSerial = hardware?.Serial.ToString(),
                HardwareConnection = hardware?.ConnectionType.ToString(),
                Duration = (DateTime.Now - testStarted).ToString(),
                Database = logic.GetSuiteControl()?.Database?.DatabaseType.ToString(),
                Action = action.ToString(),
            };
            dispatcher(summary);
        }
    }
}
