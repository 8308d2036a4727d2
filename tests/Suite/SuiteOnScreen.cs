using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SELDAVEX.Database.StandaloneDatabaseNext;
using TitanConfiguration;
using Xunit;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.Titan.Suite.UI;
using IDatabase = SELDAVEX.Common.DatabaseInterface.IDatabase;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;

namespace Tests.Suite
{
    /// <summary>
    /// The suite as TitanMainForm makes it (SuiteMainControl on the suite's configuration, module
    /// creator, hardware creator and test action logger), on a form, given a standalone database of
    /// its own with a client selected (or the database given); once its modules are loaded,
    /// simulation mode is switched on as the modules' menus switch it and the device search hands
    /// over the simulated instrument.
    /// </summary>
    internal sealed class SuiteOnScreen : IDisposable
    {
        private readonly string databaseFolder = Path.Combine(Path.GetTempPath(), "SuiteOnScreen-" + Guid.NewGuid().ToString("N"));
        private readonly Form form = new Form { ClientSize = new Size(1280, 800) };

        public SuiteOnScreen(IDatabase database = null)
        {
            if (database == null)
            {
                var standalone = new SAInterface(databaseFolder);
                var client = standalone.GetInstance<SAPatient>();
                client.FirstName = "Greta";
                client.LastName = "Holm-" + Guid.NewGuid().ToString("N").Substring(0, 6);
                client.Save(true);
                standalone.SelectedPatient = client;
                database = standalone;
            }

            Client = database.SelectedPatient;
            SuiteMainControl made = null;
            // the region asked at the first start is confirmed
            ModalDialog.Answer(() => made = new SuiteMainControl(new TitanConfiguration.TitanConfiguration(), new ModuleCreator(), new HardwareCreator(), new Logging.TestActionLogger(null)), dialog => dialog.AcceptButton.PerformClick());
            Control = made;
            Control.Dock = DockStyle.Fill;
            Control.Database = database;
            form.Controls.Add(Control);
            Control.Initialize();
            form.Show();
            Assert.True(Until(() => !Control.IsLoading), "the modules did not load");
            ZALNERO.SuiteCommon.SuiteLogic.Tools.SwitchSimulationMode(form, true, Logic, string.Empty, string.Empty);
            Assert.True(Until(() => Logic.Hardware == Logic.SimulatedHardware && !Control.ConnectionThreadRunning), "the simulated instrument was not handed over");
            // the screens take it in the messages the device search posted them
            Application.DoEvents();
        }

        public SuiteMainControl Control { get; }

        public MainLogic Logic => (MainLogic)Control.Suite;

        public IConfiguration Configuration => Logic.Configuration;

        /// <summary>The suite's own page (the MAIN tab).</summary>
        public ServiceControl Page => Field<ServiceControl>(Control, "serviceControl");

        public IPatient Client { get; }

        /// <summary>Shows the module's tab and gives its screen.</summary>
        public T Show<T>(SELDAVEX.Common.DatabaseInterface.ModuleId moduleId)
        {
            Logic.ChangeModule(moduleId);
            Application.DoEvents();
            return (T)Logic.GetModuleLogic(moduleId);
        }

        public void Dispose()
        {
            // as the program ends: the suite lets go of the instrument and the database
            AutoDispose.Cleanup();
            form.Dispose();
            if (Directory.Exists(databaseFolder))
            {
                Directory.Delete(databaseFolder, true);
            }
        }

        /// <summary>Runs the screens' messages until the condition holds (true) or the time is up (false).</summary>
        public static bool Until(Func<bool> done, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(seconds))
                {
                    return false;
                }

                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }

            return true;
        }

        /// <summary>A control's private field (a control the designer code made).</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>Clicks a control that is no button (a round button, a label).</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }
    }
}
