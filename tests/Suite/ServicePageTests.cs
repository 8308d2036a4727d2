/*
 * Drives the suite's MAIN page through its own controls, each test in a fresh application domain.
 * Each [Fact] hands the name of a private static body to Run, which wraps ProgramDomain.Run in a
 * SettingsFolder, so the settings folder is emptied before the domain starts and written back
 * after it is unloaded. A body builds a SuiteOnScreen, reaches designer fields by reflection
 * through Field and clicks them. It answers modal dialogs through ModalDialog.Answer, then checks
 * the simulated instrument's lists or the texts a dialog showed. The two Bluetooth bodies leave
 * simulation mode so that the device search opens the Bluetooth dialog, and they watch the stack's
 * discovery flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.Titan.Suite;
using ZALNERO.Titan.Suite.UI;
using static Tests.Suite.SuiteOnScreen;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.Suite
{
    /// <summary>
    /// The suite's own page (the MAIN tab) and what it opens, on the suite in simulation mode. Each
    /// runs in a domain of its own, on the suite's settings folder, which is left as found.
    /// </summary>
    public class ServicePageTests
    {
        [Fact]
        public void TheClientUploadPageSendsADatabaseClientToTheInstrument()
        {
            // nameof keeps this string in step with the body's name; ProgramDomain.Run looks the
            // method up by reflection among the class's static methods, public or not.
            Run(nameof(ClientUpload));
        }

        [Fact]
        public void TheAboutBoxShowsTheSuitesVersionAndTheConnectedInstrument()
        {
            Run(nameof(AboutBox));
        }

        [Fact]
        public void TheHardwareProtocolManagerPutsAProtocolOfTheLibraryOnTheInstrument()
        {
            Run(nameof(HardwareProtocols));
        }

        [Fact]
        public void TheBluetoothDialogThatEnablingBluetoothOpensEndsItsSearchWhenClosed()
        {
            Run(nameof(BluetoothDialogClosed));
        }

        [Fact]
        public void TheBluetoothDialogsSearchWithoutARadioEndsAndCanBeStartedAgain()
        {
            Run(nameof(BluetoothSearchWithoutRadio));
        }

        private static void Run(string body)
        {
            // The SettingsFolder is made here, outside the new domain, so the folder is restored
            // even when the body failed and ProgramDomain.Run threw.
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ServicePageTests), body);
            }
        }

        private static void ClientUpload()
        {
            using (var suite = new SuiteOnScreen())
            {
                // The round button is no Button, so Click raises its OnClick by reflection; the
                // page then puts the upload control in the content frame as its only child.
                Click(Field<Control>(suite.Page, "roundButtonTransferPatients"));
                var upload = Field<TransferPatientsControl>(suite.Page, "transferPatientsControl");
                Assert.Same(upload, Field<Control>(suite.Page, "contentFrame").Controls.Cast<Control>().Single());

                var clients = Field<ListView>(upload, "listDbPatients");
                // Single fails when the list shows no row or several for the client; SuiteOnScreen
                // gives the client a last name with a random suffix, so one row is expected.
                ListViewItem shown = clients.Items.Cast<ListViewItem>().Single(item => ((IPatient)item.Tag).LastName == suite.Client.LastName);
                shown.Selected = true;
                Field<Button>(upload, "buttonAdd").PerformClick();
                // Apply confirms the transfer in a message
                ModalDialog.Answer(() => Field<Button>(upload, "buttonApply").PerformClick(), message => message.AcceptButton.PerformClick());

                // The instrument's client list is loaded again after Apply, so it holds what the
                // transfer stored.
                IDeviceSync instrument = suite.Logic.SimulatedHardware.GetInterface<IDeviceSync>();
                instrument.PatientList.Load();
                // The stored client must match both by UniqueId and by its text, first name then
                // last name, where "Greta" is the first name SuiteOnScreen gives the client.
                Assert.Contains(instrument.PatientList.Clients, stored => stored.UniqueId == suite.Client.UniqueId && stored.ToString() == "Greta " + suite.Client.LastName);
            }
        }

        private static void AboutBox()
        {
            using (var suite = new SuiteOnScreen())
            {
                // Filled inside the callback while the About box is shown modally, and read only
                // after Answer has returned.
                List<string> shown = null;
                ModalDialog.Answer(() => Field<ToolStripMenuItem>(suite.Page, "toolStripMenuItemAbout").PerformClick(), about =>
                {
                    // Texts walks every nested control, so the assertions below find each text in
                    // whatever label holds it.
                    shown = Texts(Assert.IsType<SuiteAboutBox>(about)).ToList();
                    about.Close();
                });

                Assert.Contains("Titan Suite", shown);
                // Only the ending is compared, because the label may carry words in front of the
                // version.
                Assert.Contains(shown, text => text.EndsWith(" 3.7.2.0"));
                Assert.Contains(suite.Logic.SimulatedHardware.ProductName, shown);
                Assert.Contains(suite.Logic.SimulatedHardware.Serial.ToString(), shown);
            }
        }

        private static void HardwareProtocols()
        {
            using (var suite = new SuiteOnScreen())
            {
                ICombinedProtocolList onInstrument = suite.Logic.SimulatedHardware.GetInterface<IDeviceSync>().CombinedProtocolList;
                // Loaded before the dialog opens, so the First below can skip protocols the
                // instrument already holds.
                onInstrument.Load();
                string chosen = null;
                ModalDialog.Answer(() => Field<ToolStripMenuItem>(suite.Page, "toolStripMenuItemHardwareProtocols").PerformClick(), dialog =>
                {
                    // The callback also gets the message shown after OK; any dialog that is not
                    // the manager is confirmed and left.
                    if (!(dialog is HardwareProtocolManagerForm manager))
                    {
                        // the message that the transfer is done
                        dialog.AcceptButton.PerformClick();
                        return;
                    }

                    // a protocol of the DPOAE module's library that the instrument does not hold yet
                    ListViewItem protocol = Field<ListView>(manager, "listProtocols").Items.Cast<ListViewItem>()
                        .First(item => item.Group.Header == suite.Logic.GetModuleLogic(ModuleId.Dp).ModuleName && onInstrument.Protocols.All(held => held.ToString() != item.Text));
                    chosen = protocol.Text;
                    protocol.Selected = true;
                    Field<Button>(manager, "buttonAdd").PerformClick();
                    // Add only moves the protocol into the dialog's hardware list; the instrument
                    // gets it on OK, which is checked after Load below.
                    Assert.Contains(chosen, Field<ListView>(manager, "listHwProtocols").Items.Cast<ListViewItem>().Select(item => item.Text));
                    Field<Button>(manager, "buttonOK").PerformClick();
                });

                onInstrument.Load();
                Assert.Contains(chosen, onInstrument.Protocols.Select(protocol => protocol.ToString()));
            }
        }

        private static void BluetoothDialogClosed()
        {
            using (var suite = new SuiteOnScreen())
            {
                // The stack's first network; its DiscoveryPending shows whether a device search is
                // under way.
                Franson.BlueTools.Network stack = Franson.BlueTools.Manager.GetManager().Networks[0];
                Field<ToolStripMenuItem>(suite.Page, "enableBluetoothToolStripMenuItem").PerformClick();
                bool searching = false, closed = false;
                // out of simulation mode the device search finds no instrument on USB and opens the dialog, which searches
                ModalDialog.Answer(() =>
                {
                    ZALNERO.SuiteCommon.SuiteLogic.Tools.SwitchSimulationMode(suite.Control.FindForm(), false, suite.Logic, string.Empty, string.Empty);
                    // Until keeps pumping messages inside the action until the callback has closed
                    // the dialog, so Answer cannot return before the dialog was seen.
                    Until(() => closed);
                }, dialog =>
                {
                    // Read while the dialog is still open; the assertion after Answer checks that
                    // closing it ended the search.
                    searching = stack.DiscoveryPending;
                    dialog.Close();
                    closed = true;
                });

                Assert.True(searching);
                Assert.False(stack.DiscoveryPending);
                // shown again (as the search shows it after a lost connection), it searches again
                ModalDialog.Answer(() => Field<BluetoothHardwareDialog>(suite.Control, "bluetoothDlg").ShowDialog(), dialog =>
                {
                    searching = stack.DiscoveryPending;
                    dialog.Close();
                });
                Assert.True(searching);
            }
        }

        private static void BluetoothSearchWithoutRadio()
        {
            // the stack is installed but no radio is in the computer
            Franson.BlueTools.Manager manager = Franson.BlueTools.Manager.GetManager();
            // Networks is replaced by reflection before SuiteOnScreen is made, so the suite sees
            // only this network from its start; the domain of its own keeps the change from other
            // tests.
            typeof(Franson.BlueTools.Manager).GetProperty("Networks").SetValue(manager, new[] { new Franson.BlueTools.Network("Microsoft", false) });
            using (var suite = new SuiteOnScreen())
            {
                Field<ToolStripMenuItem>(suite.Page, "enableBluetoothToolStripMenuItem").PerformClick();
                bool searchEnabled = false, closed = false;
                ModalDialog.Answer(() =>
                {
                    ZALNERO.SuiteCommon.SuiteLogic.Tools.SwitchSimulationMode(suite.Control.FindForm(), false, suite.Logic, string.Empty, string.Empty);
                    Until(() => closed);
                }, dialog =>
                {
                    var search = Field<Button>(dialog, "buttonSearch");
                    search.PerformClick();
                    // Read right after the click: a search without a radio must end at once and
                    // leave its button usable again.
                    searchEnabled = search.Enabled;
                    dialog.Close();
                    closed = true;
                });

                Assert.True(searchEnabled);
            }
        }

        private static IEnumerable<string> Texts(Control parent)
        {
            // Yields each descendant's Text depth first, a parent before its children; the
            // parent's own Text is not yielded.
            foreach (Control child in parent.Controls)
            {
                yield return child.Text;
                foreach (string text in Texts(child))
                {
                    yield return text;
                }
            }
        }

    }
}
