using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteLogic.Settings;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TEMainUI;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TETestUIPrint.UI;
using ZALNERO.Titan.Common.TitanHardware;
using Xunit;

namespace Tests.TEOAE
{
    /// <summary>
    /// The TE module's screen as the suite makes it (ModuleCreator: new TEMainUI(config, logger)) on the simulated instrument.
    /// </summary>
    public class TEMainUITests
    {
        [Fact]
        public void TheScreenRunsAProtocolOnTheSimulatedInstrumentAndShowsTheEchoAndTheBandResult()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TeMainUITests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var configuration = new TestConfiguration(folder);
            var database = new SAInterface(folder);
            var client = (SAPatient)database.GetInstance<IPatient>();
            client.FirstName = "Ada";
            client.LastName = "Tester";
            client.Save();
            database.SelectedPatient = client;
            var suite = new TestSuite(database, configuration, new SuiteSetting(configuration));
            IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
            Assert.True(hardware.Connect(0));

            var module = new TEMainUI(configuration, new TestActionLogger()) { Dock = DockStyle.Fill };
            try
            {
                RunOnScreen(module, suite, hardware, configuration);
            }
            finally
            {
                hardware.Disconnect();
                // The module's manager lives as long as the program, listened to by this screen's
                // controls: the other tests get a manager of their own.
                typeof(TestManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            }
        }

        private static void RunOnScreen(TEMainUI module, TestSuite suite, IGeneralHardware hardware, TestConfiguration configuration)
        {
            using (var form = new Form { ClientSize = new Size(1280, 800) })
            {
                form.Controls.Add(module);
                suite.ModuleList.Add(module);
                module.Initialize(suite);
                suite.RaiseLoaded();
                form.Show();
                module.Activate();
                module.Hardware = hardware;
                module.LicenseUpdated(hardware);
                Pump(TimeSpan.FromSeconds(1), () => false);

                bool? completed = null;
                module.ProtocolEnded += done => completed = done;
                module.StartProtocol(EarSide.Right, "TE Screening");
                Pump(TimeSpan.FromSeconds(60), () => completed.HasValue);
                // the screen draws the end of the test after the run is reported
                Pump(TimeSpan.FromSeconds(1), () => false);

                Assert.True(completed);
                TETest test = TestManager.Instance(configuration).DataManagerObj.CurrentSession.Tests[0];
                Assert.True(test.HasData(EarSide.Right));
                Assert.NotEmpty(test.RightBufferA);
                Assert.True(module.HasUnsavedData);
                object echoView = Field(module, "echoView1");
                var bars = (EchoFFTBarView)Field(echoView, "echoFFTBarViewRight");
                Assert.Same(test.Settings, bars.TestSettings);
                Assert.NotEqual(ScreenerStatus.NotAvailable, bars.ShownResult);
                Assert.Equal(test.GetScreenerResult(EarSide.Right), bars.ShownResult);

                module.RequestDeactivate();
                module.Hardware = null;
                module.Close();
            }
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Pump(TimeSpan limit, Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < limit)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
