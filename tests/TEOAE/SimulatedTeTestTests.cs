/*
 * Runs whole TE tests through the module's TestManager on simulated hardware. The constructor
 * points the suite data path to a temporary folder, connects the simulator and gives it to the
 * manager. It then loads, into a new session, a copy of the first visible protocol whose first
 * test has pass/refer on, sets the right ear and activates the manager. Dispose undoes this in
 * reverse. Each test sets the duration on that protocol's first test, starts, and waits on
 * OnEndTest before reading the session's first TETest.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;
using Xunit;

namespace Tests.TEOAE
{
    /// <summary>
    /// TE tests run by the module's test manager on the suite's simulated instrument.
    /// </summary>
    public class SimulatedTeTestTests : IDisposable
    {
        /// <summary>
        /// The field is static, so all tests of the class share one folder, and it is set as
        /// SuiteDataPath before the manager is fetched.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "TeSimulatedTests-" + Guid.NewGuid().ToString("N"));

        private readonly IGeneralHardware hardware;

        private readonly TestManager manager;

        private readonly ProtocolSettings protocol;

        public SimulatedTeTestTests()
        {
            TEConstants.SuiteDataPath = Folder;
            var configuration = new TitanConfiguration.TitanConfiguration();
            manager = TestManager.Instance(configuration);
            hardware = TitanHwCreator.CreateSimulatedHardware();
            Assert.True(hardware.Connect(0));
            manager.Hardware = hardware;
            protocol = manager.SettingHolderObj.GetVisibleProtocols().First(item => item.Tests[0].PassReferEnable).Copy;
            manager.DataManagerObj.CurrentSession = new TeSession(hardware, configuration, null, protocol);
            manager.SettingHolderObj.LoadProtocol(protocol);
            manager.SettingHolderObj.UpdateLoadedProtocol();
            manager.EarSide = EarSide.Right;
            manager.Activate();
        }

        public void Dispose()
        {
            manager.DeActivate();
            manager.Hardware = null;
            hardware.Disconnect();
        }

        [Fact]
        public void ATestGivesTheEchoItsBandsAndAScreeningResultForTheEarTested()
        {
            // A short duration lets the run end well inside the 30-second wait below.
            protocol.Tests[0].TestDuration = 5;
            var ended = new ManualResetEventSlim();
            manager.OnEndTest += data => ended.Set();

            Assert.True(manager.StartTest());
            Assert.Equal(TestStatus.Running, manager.TestStatus);
            Assert.True(ended.Wait(TimeSpan.FromSeconds(30)));

            TETest test = manager.DataManagerObj.CurrentSession.Tests[0];
            Assert.Equal(TestStatus.Ended, manager.TestStatus);
            Assert.False(test.ManualStop);
            Assert.True(test.HasData(EarSide.Right));
            Assert.False(test.HasData(EarSide.Left));
            Assert.NotEmpty(test.RightOaeData);
            Assert.Equal(test.RightOaeData.Count, test.RightNoiseData.Count);
            Assert.NotEmpty(test.RightBufferA);
            int passed = 0;
            for (int i = 0; i < test.Settings.TestLineData.Count; i++)
            {
                TEBandResult levels = test.GetBandLevels(EarSide.Right, test.Settings.TestLineData[i]);
                Assert.NotNull(levels);
                // The band pass rule is rebuilt here from the levels (SNR at least the band's
                // MinSNR and signal at least MinOAE) and must agree with IsBandPassed.
                bool pass = levels.SNR >= test.Settings.TestLineData[i].MinSNR && levels.Signal >= test.Settings.MinOAE;
                Assert.Equal(pass, test.IsBandPassed(EarSide.Right, i));
                passed += pass ? 1 : 0;
            }

            ScreenerStatus result = test.GetScreenerResult(EarSide.Right);
            Assert.NotEqual(ScreenerStatus.NotAvailable, result);
            // A Pass needs at least MinNumberBandsToPass passing bands, while a Refer may come
            // with any count, since other rules can also refer an ear.
            Assert.True(result == ScreenerStatus.Refer || passed >= test.Settings.MinNumberBandsToPass);
        }

        [Fact]
        public void ATestStoppedByHandEndsWithWhatItMeasuredSoFar()
        {
            protocol.Tests[0].TestDuration = 60;
            // A long duration with the stop criteria off keeps the test running until StopTest.
            protocol.Tests[0].EnableStopCriteria = false;
            var bulk = new ManualResetEventSlim();
            var ended = new ManualResetEventSlim();
            manager.OnBulkData += index => bulk.Set();
            manager.OnEndTest += data => ended.Set();

            Assert.True(manager.StartTest());
            // A second start while a test runs is refused.
            Assert.False(manager.StartTest());
            // Stopping only after the first bulk data ensures something was measured.
            Assert.True(bulk.Wait(TimeSpan.FromSeconds(30)));
            manager.StopTest();

            TETest test = manager.DataManagerObj.CurrentSession.Tests[0];
            // This is checked without waiting, so OnEndTest has fired by the time StopTest
            // returns.
            Assert.True(ended.IsSet);
            Assert.Equal(TestStatus.Ended, manager.TestStatus);
            Assert.True(test.ManualStop);
            Assert.True(test.GetEar(EarSide.Right).Ended);
            Assert.True(test.HasData(EarSide.Right));
        }
    
        [Fact]
        public void AnInstrumentHandedOverWhileTheModuleIsShownCanRunATest()
        {
            // The suite shows the module first and gives it the instrument when it connects.
            manager.DeActivate();
            // Without hardware an active manager refuses to start, and handing the instrument over
            // afterwards is enough to run.
            manager.Hardware = null;
            manager.Activate();
            Assert.False(manager.StartTest());

            manager.Hardware = hardware;
            protocol.Tests[0].TestDuration = 5;
            var ended = new ManualResetEventSlim();
            manager.OnEndTest += data => ended.Set();

            Assert.True(manager.StartTest());
            Assert.True(ended.Wait(TimeSpan.FromSeconds(30)));
            Assert.True(manager.DataManagerObj.CurrentSession.Tests[0].HasData(EarSide.Right));
        }
    }
}
