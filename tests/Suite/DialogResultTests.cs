/*
 * Drives suite dialogs on a temporary settings folder, each test in a program domain of its own.
 * ModalDialog.Answer runs an action that opens a modal dialog and hands each dialog that appears
 * to a callback. The callback clicks through the dialog and records state for the assertions. The
 * protocol setup test checks that Cancel with a pending change asks first, stays open on No and
 * closes on Yes. The unknown-client test checks that a double click with two clients selected
 * leaves the dialog's result at None.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.DPOAE.DPSettingsUI;
using ZALNERO.Titan.Suite.UI;
using static Tests.Suite.SuiteOnScreen;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.Suite
{
    /// <summary>A dialog's result as a button's click handler leaves it, on the suite.</summary>
    public class DialogResultTests
    {
        [Fact]
        public void TheDpProtocolSetupsCancelAnsweredNoStaysOpenAndYesCloses()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(DialogResultTests), nameof(CancelAnsweredNo));
            }
        }

        private static void CancelAnsweredNo()
        {
            using (var suite = new SuiteOnScreen())
            {
                // The DPOAE main window is opened on the suite, and its protocol setup menu item
                // starts the dialogs.
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                int questions = 0;
                // closedOnNo starts true, so the test fails if the setup dialog never reaches the
                // first Cancel.
                bool closed = false, closedOnNo = true;
                ModalDialog.Answer(Field<ToolStripMenuItem>(module, "protocolSetupToolStripMenuItem").PerformClick, dialog =>
                {
                    if (dialog is ProtocolSetupDialog setup)
                    {
                        setup.FormClosed += (sender, args) => closed = true;
                        // a copy of the protocol shown: a change to cancel
                        Field<Button>(setup, "newButton").PerformClick();
                        Field<Button>(setup, "buttonCancel").PerformClick();
                        // Read between the two Cancels: the first was answered No, so the dialog
                        // must still be open.
                        closedOnNo = closed;
                        Field<Button>(setup, "buttonCancel").PerformClick();
                    }
                    else
                    {
                        // copy the protocol: Yes; are you sure: No, then Yes
                        string answer = ++questions == 2 ? "No" : "Yes";
                        dialog.Controls.OfType<Button>().Single(button => button.Text == answer).PerformClick();
                    }
                });

                Assert.False(closedOnNo);
                Assert.True(closed);
                Assert.Equal(3, questions);
            }
        }

        [Fact]
        public void TheClientNotFoundDialogStaysOpenWhenTwoClientsAreDoubleClicked()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(DialogResultTests), nameof(DoubleClickOnTwoClients));
            }
        }

        private static void DoubleClickOnTwoClients()
        {
            using (var suite = new SuiteOnScreen())
            {
                var other = suite.Logic.Database.GetInstance<SELDAVEX.Common.DatabaseInterface.IPatient>();
                other.FirstName = "Nils";
                other.LastName = "Berg";
                other.Save(true);
                // A second database client is saved and the search list reloaded, so the dialog
                // lists two clients to select.
                suite.Logic.ClientSearch.LoadList();
                // the instrument's client that the transfer finds in no database client
                IPatientList onInstrument = suite.Logic.SimulatedHardware.GetInterface<IDeviceSync>().PatientList;
                onInstrument.Load();
                // A random id and a name the database lacks make this the instrument client that
                // the transfer cannot match.
                onInstrument.NewPatient(Guid.NewGuid(), "Ida", "Unknown", "", "", new DateTime(1990, 1, 1), "", "");
                Assembly suiteAssembly = typeof(SuiteMainControl).Assembly;
                // Built through reflection from the suite assembly, wrapping the last instrument
                // client with an empty list.
                object wrapper = Activator.CreateInstance(suiteAssembly.GetType("ZALNERO.Titan.Suite.UI.Session_Download.PatientWrapper"), new object[] { new ArrayList(), onInstrument.Clients.Last() });
                var form = (Form)Activator.CreateInstance(suiteAssembly.GetType("ZALNERO.Titan.Suite.UI.UnknownPatientForm"), new object[] { wrapper, suite.Logic.Database, suite.Logic.ClientSearch, "" });

                int selected = 0;
                // Starts at OK, so reading None below shows the value came from the dialog after
                // the double click.
                DialogResult afterDoubleClick = DialogResult.OK;
                ModalDialog.Answer(() => form.ShowDialog(), dialog =>
                {
                    var clients = Field<ListView>(dialog, "listDbPatients");
                    foreach (ListViewItem client in clients.Items)
                    {
                        client.Selected = true;
                    }

                    selected = clients.SelectedIndices.Count;
                    // OnDoubleClick is protected on Control, so it is invoked through reflection
                    // with a left-button event of two clicks.
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(clients, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
                    afterDoubleClick = dialog.DialogResult;
                    // Cancel closes the dialog, which lets ShowDialog return and the form be
                    // disposed.
                    Field<Button>(dialog, "buttonCancel").PerformClick();
                });
                form.Dispose();

                Assert.Equal(2, selected);
                Assert.Equal(DialogResult.None, afterDoubleClick);
            }
        }
    }
}
