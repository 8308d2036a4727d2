using System;
using System.IO;
using System.Threading;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace Tests.Impedance
{
    /// <summary>
    /// The impedance module's logic on the simulated instrument, wired the way the module's main
    /// view wires it: test and sub-test ends go from the test observer to the logic manager. Only
    /// for the tests the screen cannot run yet: it fails to make the tube tests' and the ESRT's views
    /// (their layout resources are empty) and leaves a reflex decay test waiting.
    /// </summary>
    internal sealed class SimulatedImpedance : IDisposable
    {
        private readonly string dataPath;
        private readonly ManualResetEvent protocolEnded = new ManualResetEvent(false);

        public SimulatedImpedance()
        {
            dataPath = Path.Combine(Path.GetTempPath(), "titan-imp-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dataPath);
            TitanHwCreator.DataPath = dataPath;
            Hardware = TitanHwCreator.CreateSimulatedHardware();
            if (!Hardware.Connect())
            {
                throw new InvalidOperationException("the simulated instrument does not connect");
            }

            StimulusDictionary.InitSimulationMaximumLevel();
            Logic.ClearAll();
            Logic.SetHardware(Hardware);
            TestObserver.Instance.OnTestDone += TestDone;
            TestObserver.Instance.OnSubTestDone += SubTestDone;
            TestObserver.Instance.OnPause += Pause;
            TestObserver.Instance.OnShowWarning += Warning;
            Logic.ProtocolEndedEvent += ProtocolEnded;
        }

        public IGeneralHardware Hardware { get; }

        public LogicManager Logic
        {
            get { return LogicManager.Instance(); }
        }

        /// <summary>
        /// Loads the protocol into a new session (no test data yet), runs the tests it marks to run
        /// on the ear and waits for the run to end.
        /// </summary>
        public void Run(ProtocolSettings protocol, EarSide ear)
        {
            Logic.Earside = ear;
            TestDataManager.Instance().ClearAll();
            Logic.LoadSelectedProtocol(protocol);
            protocolEnded.Reset();
            Logic.Start();
            if (!protocolEnded.WaitOne(TimeSpan.FromSeconds(120)))
            {
                Logic.StopAllTests();
                throw new TimeoutException("the protocol did not end");
            }
        }

        /// <summary>The data of the protocol's test at the index.</summary>
        public T Data<T>(int index) where T : TestData
        {
            return (T)TestDataManager.Instance().GetTestData(index);
        }

        public void Dispose()
        {
            Logic.StopAllTests();
            TestObserver.Instance.OnTestDone -= TestDone;
            TestObserver.Instance.OnSubTestDone -= SubTestDone;
            TestObserver.Instance.OnPause -= Pause;
            TestObserver.Instance.OnShowWarning -= Warning;
            Logic.ProtocolEndedEvent -= ProtocolEnded;
            Logic.SetHardware(null);
            Hardware.Disconnect();
            Directory.Delete(dataPath, true);
        }

        private void TestDone(int testIndex, int subIndex)
        {
            Logic.EndOfTest(testIndex);
        }

        private void SubTestDone(int subIndex)
        {
            Logic.EndOfSubTest(Logic.CurrentSettingsIndex, subIndex);
        }

        /// <summary>The tester confirms a pause (the next step of a tube test, a new level) and the test goes on.</summary>
        private void Pause(int testIndex, int subTest, int value)
        {
            Logic.ContinueTest(testIndex);
        }

        /// <summary>The tester takes the level a latency or decay test proposes and the test goes on.</summary>
        private void Warning(int subIndex, string text, int level)
        {
            Logic.SetManualTestInfo(Logic.CurrentSettingsIndex, new ManualReflexDecayTestInfo { ReflexValue = level, Description = "SetNewIntensity" });
            Logic.ContinueTest(Logic.CurrentSettingsIndex);
        }

        private void ProtocolEnded()
        {
            protocolEnded.Set();
        }
    }
}
