using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELDAVEX.Database.StandaloneDatabaseNext;
using TitanConfiguration;
using Xunit;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.Settings;
using ZALNERO.SuiteCommon.SuiteUi.PasswordProtection;
using ZALNERO.Titan.Suite.UI;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.Suite
{
    /// <summary>
    /// The suite as SuiteMainControl makes it, on a form: MainLogic on the suite's configuration,
    /// settings and password protection, its own page (ServiceControl), the modules named made by
    /// ModuleCreator, a client of a standalone database selected, loaded as the suite loads, and the
    /// simulated instrument handed over as the suite's simulation mode does.
    /// </summary>
    internal sealed class SuiteOnScreen : IDisposable
    {
        private readonly string databaseFolder = Path.Combine(Path.GetTempPath(), "SuiteOnScreen-" + Guid.NewGuid().ToString("N"));
        private readonly Form form = new Form { ClientSize = new Size(1280, 800) };

        public SuiteOnScreen(params ModuleId[] moduleIds)
        {
            Configuration = new TitanConfiguration.TitanConfiguration();
            var settings = new SuiteSetting(Configuration);
            Logic = new MainLogic(new HardwareCreator(), Configuration.GetAvailebelHardwareIds(ModuleId.NONE), Configuration, settings, new PasswordProtection(settings.Password));
            Page = new ServiceControl(Logic);
            Page.mainLogic_SuiteLoaded(null, null);
            IModuleLogic[] modules = moduleIds.Select(id => new ModuleCreator().CreateModule(id, Configuration, new Logging.TestActionLogger(null))).ToArray();

            var database = new SAInterface(databaseFolder);
            Client = database.GetInstance<IPatient>();
            Client.FirstName = "Greta";
            Client.LastName = "Holm-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Client.Save(true);
            database.SelectedPatient = (SAPatient)Client;
            Logic.Database = database;

            form.Controls.Add(Page);
            foreach (Control module in modules.Cast<Control>())
            {
                module.Dock = DockStyle.Fill;
                module.Visible = false;
                form.Controls.Add(module);
            }

            // as the suite's tabs do: only the selected module's screen (the suite's page for none) shows
            Logic.ModuleChanged += selected =>
            {
                foreach (Control screen in form.Controls)
                {
                    screen.Visible = screen == (selected as Control ?? Page);
                }
            };
            form.Show();
            Logic.SetModules(new IModuleLogic[] { Page }.Concat(modules).ToArray());
            Logic.Initialize();
            Page.Initialize(Logic);
            Logic.SetHardware(null);
            Assert.True(Logic.SimulatedHardware.Connect(0));
            Logic.SetHardware(Logic.SimulatedHardware);
            Application.DoEvents();
        }

        public IConfiguration Configuration { get; }

        public MainLogic Logic { get; }

        public ServiceControl Page { get; }

        public IPatient Client { get; }

        public void Dispose()
        {
            Logic.SetHardware(null);
            Logic.SimulatedHardware.Disconnect();
            Logic.Close();
            form.Dispose();
            Directory.Delete(databaseFolder, true);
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
