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
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.Settings;
using ZALNERO.SuiteCommon.SuiteUi.PasswordProtection;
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
    /// The TE module's screen as the suite makes it (ModuleCreator: new TEMainUI(config, logger)), joined
    /// to the suite's MainLogic and run on the simulated instrument as the suite's simulation mode hands it over.
    /// </summary>
    public class TEMainUITests
    {
        [Fact]
        public void TheScreenRunsAProtocolOnTheSimulatedInstrumentAndShowsTheEchoAndTheBandResult()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TeMainUITests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var configuration = new TestConfiguration(folder);
            var settings = new SuiteSetting(configuration);
            var suite = new MainLogic(new SimulatedHardwareCreator(), new HardwareId[0], configuration, settings, new PasswordProtection(settings.Password));
            // The suite's ear selection: nothing in the suite registers one yet (see TestEarSettings).
            suite.RegisterInterface<IEarSettings>(new TestEarSettings());
            var database = new SAInterface(folder);
            var client = (SAPatient)database.GetInstance<IPatient>();
            client.FirstName = "Ada";
            client.LastName = "Tester";
            client.Save();
            database.SelectedPatient = client;
            suite.Database = database;

            // The module's manager lives as long as the program: the screen starts with a fresh one, as the
            // program does, not with the one another test left with a measured session.
            ResetTestManager();
            var module = new TEMainUI(configuration, new Logging.TestActionLogger(null)) { Dock = DockStyle.Fill };
            try
            {
                RunOnScreen(module, suite, configuration);
            }
            finally
            {
                suite.SetHardware(null);
                suite.SimulatedHardware.Disconnect();
                // listened to by this screen's controls: the other tests get a manager of their own
                ResetTestManager();
            }
        }

        private static void ResetTestManager()
        {
            typeof(TestManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        private static void RunOnScreen(TEMainUI module, MainLogic suite, TestConfiguration configuration)
        {
            using (var form = new Form { ClientSize = new Size(1280, 800) })
            {
                form.Controls.Add(module);
                suite.SetModules(new IModuleLogic[] { module });
                suite.Initialize();
                form.Show();
                Assert.Same(module, suite.SelectedModule);
                // simulation mode, as the suite's main control starts it
                suite.SetHardware(null);
                Assert.True(suite.SimulatedHardware.Connect(0));
                suite.SetHardware(suite.SimulatedHardware);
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
                suite.Close();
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
