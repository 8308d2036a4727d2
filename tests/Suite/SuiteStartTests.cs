using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Xunit;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.Titan.Suite.UI;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using TabPanel = ZALNERO.Common.UI.TabPanel;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Suite
{
    /// <summary>
    /// The suite started by its own Program.Main (in a domain of its own, whose entry assembly is
    /// the suite's), on the standalone database in the suite's settings folder; the dialogs the
    /// start asks (client, region) are answered as a user would, and simulation mode is switched on
    /// and off again before any module was shown, then on again with the impedance screen shown
    /// (which starts the simulated instrument's probe monitor thread) before the suite is closed.
    /// </summary>
    public class SuiteStartTests
    {
        private static IProbeStatusMonitor probeMonitor;

        [Fact]
        public void TheSuiteStartsOnItsOwnPageWithATabPerModuleLeavesSimulationModeOpenAndEndsItsProbeMonitorOnClosing()
        {
            var configuration = new TitanConfiguration.TitanConfiguration();
            var database = new SAInterface(configuration.SettingsPath);
            SAPatient added = null;
            if (!database.Clients.Any())
            {
                added = database.GetInstance<SAPatient>();
                added.FirstName = "Anna";
                added.LastName = "Berg";
                added.SocialSecurityNumber = "C1001";
                added.Save();
            }

            AppDomain suiteDomain = AppDomain.CreateDomain("Suite", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var start = new Thread(() =>
                {
                    suiteDomain.DoCallBack(WatchTheStart);
                    suiteDomain.ExecuteAssembly(typeof(TitanMainForm).Assembly.Location);
                });
                start.SetApartmentState(ApartmentState.STA);
                start.Start();
                Assert.True(start.Join(TimeSpan.FromSeconds(120)), "the suite did not start and close");

                Assert.Equal("None IMP ABRIS DPOAE TEOAE", suiteDomain.GetData("tabs"));
                Assert.Equal("None", suiteDomain.GetData("selected"));
                Assert.Equal("off", suiteDomain.GetData("simulation"));
                // a probe monitor thread left running keeps the suite's process alive after its window closed
                suiteDomain.DoCallBack(NoteTheProbeMonitor);
                Assert.Equal("False", suiteDomain.GetData("probe monitor"));
            }
            finally
            {
                AppDomain.Unload(suiteDomain);
                // the database keeps a client in a file of its own: the one added here goes again
                if (added != null)
                {
                    File.Delete(Path.Combine(database.DatabasePath, "Clients", added.UniqueId.ToString("D") + ".xml"));
                }
            }
        }

        /// <summary>
        /// Runs in the suite's domain on the thread that then runs Program.Main: answers the start's
        /// dialogs and, once the modules are loaded, switches simulation mode on, and once the simulated
        /// instrument is in, notes the tabs and switches simulation mode off; then switches it on again,
        /// shows the impedance screen and, once its probe monitor runs, closes the main form.
        /// </summary>
        private static void WatchTheStart()
        {
            var watcher = new Timer { Interval = 200 };
            watcher.Tick += (sender, args) =>
            {
                AnswerDialogs();
                TitanMainForm form = Application.OpenForms.OfType<TitanMainForm>().FirstOrDefault();
                SuiteMainControl suite = form == null ? null : Find<SuiteMainControl>(form).SingleOrDefault();
                if (suite == null || suite.IsLoading || !form.Visible)
                {
                    return;
                }

                var logic = (MainLogic)suite.Suite;
                if (!logic.SimulationModeControl.IsSimulationMode)
                {
                    // as a module's menu switches it; the device search then hands over the simulated instrument
                    Tools.SwitchSimulationMode(form, true, logic, string.Empty, string.Empty);
                    return;
                }

                if (logic.Hardware != logic.SimulatedHardware)
                {
                    return;
                }

                if (AppDomain.CurrentDomain.GetData("simulation") != null)
                {
                    probeMonitor = logic.SimulatedHardware.GetInterface<IProbeStatusMonitor>();
                    if (logic.SelectedModule?.ModuleId != ModuleId.Impedance)
                    {
                        logic.ChangeModule(ModuleId.Impedance);
                    }
                    else if (probeMonitor.IsRunning)
                    {
                        watcher.Stop();
                        form.Close();
                    }

                    return;
                }

                TabPanel tabs = Find<TabPanel>(suite).Single();
                AppDomain.CurrentDomain.SetData("tabs", string.Join(" ", tabs.Items.Cast<ModuleWrapper>().Select(wrapper => wrapper.Module.ModuleId)));
                AppDomain.CurrentDomain.SetData("selected", suite.Suite.SelectedModule?.ModuleId.ToString());
                try
                {
                    Tools.SwitchSimulationMode(form, false, logic, string.Empty, string.Empty);
                    AppDomain.CurrentDomain.SetData("simulation", "off");
                }
                catch (Exception exception)
                {
                    AppDomain.CurrentDomain.SetData("simulation", exception.ToString());
                }
            };
            watcher.Start();
        }

        /// <summary>Runs in the suite's domain after Program.Main returned: notes whether the probe monitor still runs.</summary>
        private static void NoteTheProbeMonitor()
        {
            AppDomain.CurrentDomain.SetData("probe monitor", probeMonitor?.IsRunning.ToString());
        }

        /// <summary>Picks the first client in the client list and confirms any other dialog.</summary>
        private static void AnswerDialogs()
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(open => open.Modal).ToList())
            {
                if (dialog is PatientSelectorForm)
                {
                    var clients = (ListView)Field(dialog, "listViewClients");
                    clients.Items[0].Selected = true;
                    ((Button)Field(dialog, "buttonOk")).PerformClick();
                }
                else if (dialog.AcceptButton != null)
                {
                    dialog.AcceptButton.PerformClick();
                }
            }
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found)
                {
                    yield return found;
                }

                foreach (T inner in Find<T>(child))
                {
                    yield return inner;
                }
            }
        }
    }
}
