/*
 * Lets the user assemble the combined protocols held on the connected hardware from those offered
 * by the suite's modules. The library list is rebuilt per module with each item's Tag holding its
 * CombinedProtocol; the hardware list mirrors combinedProtocols, the device-sync list, and
 * ReadHwProtocols rebuilds it after every add, remove or reorder. Apply calls Save on that list
 * and then disables itself, so an enabled Apply button acts as the unsaved-changes flag that the
 * closing handlers check. SetHardware reads mainLogic, so Initialize must run first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteData;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.SuiteCommon.SuiteUi;

namespace ZALNERO.Titan.Suite.UI
{
    public partial class HardwareProtocolManagerForm : ZALNERO.Common.UI.GradientForm
    {
        /// <summary>
        /// buttonAdd_Click rejects an add when the selected count plus the current count exceeds
        /// this; e.g. 240 present plus 11 selected gives 251 and is refused, while 10 selected
        /// gives exactly 250 and passes. Selections later declined as duplicates still count.
        /// </summary>
        private const int MaxCombinedProtocols = 250;

        private MainLogic mainLogic;

        /// <summary>
        /// Taken from mainLogic.DeviceSync in SetHardware; the hardware list view shows its
        /// Protocols in the same order, so view indices are used directly as list indices by Up,
        /// Down and Remove.
        /// </summary>
        private ICombinedProtocolList combinedProtocols;

        /// <summary>
        /// Marks entries whose ChangesSaved is false; created in the constructor and disposed in
        /// FormClosed.
        /// </summary>
        private Font boldFont;

        public HardwareProtocolManagerForm(MainLogic mainLogic)
        {
            // The order matters: controls must exist before UpdateResources relabels them, and
            // boldFont and mainLogic must be set before SetHardware, whose ReadHwProtocols uses
            // the font.
            this.InitializeComponent();
            this.UpdateResources();
            DoubleBuffered = true;
            this.boldFont = new Font(Font, FontStyle.Bold);
            this.Initialize(mainLogic);
            this.SetHardware(mainLogic.Hardware);

            // With no connection type, Add, Remove and OK start disabled, leaving Cancel as the
            // way out.
            buttonAdd.Enabled = buttonRemove.Enabled = buttonOK.Enabled = (mainLogic.Hardware.ConnectionType != ConnectionType.None);
        }

        private void UpdateResources()
        {
            this.Text = Resources.ProtocolsOnHardware;
            this.groupBox10.Text = Resources.ProtocolLibrary;
            this.groupBox9.Text = Resources.ProtocolsOnHardware;
            this.buttonAdd.Text = Resources.ButtonAdd;
            this.buttonRemove.Text = Resources.ButtonRemove;
            this.buttonOK.Text = ZALNERO.Common.UI.Properties.Resources.Ok;
            this.buttonCancel.Text = ZALNERO.Common.UI.Properties.Resources.Cancel;
            this.buttonApply.Text = ZALNERO.Common.UI.Properties.Resources.Apply;
        }

        /// <summary>
        /// One group per module, with the null module skipped, and one item per combined protocol
        /// from CreateCombinedProtocols; the Tag is what buttonAdd_Click reads back.
        /// </summary>
        private void LoadModuleProtocols()
        {
            listProtocols.SuspendLayout();
            listProtocols.Items.Clear();
            listProtocols.Groups.Clear();

            foreach (IModuleLogic moduleLogic in mainLogic.Modules)
            {
                if (moduleLogic.ModuleId == SELDAVEX.Common.DatabaseInterface.ModuleId.NullModule)
                {
                    continue;
                }
                var listViewGroup = new ListViewGroup(moduleLogic.ModuleName);
                listProtocols.Groups.Add(listViewGroup);

                foreach (CombinedProtocol combinedProtocol in CombinedProtocol.CreateCombinedProtocols(moduleLogic))
                {
                    ListViewItem listViewItem = new ListViewItem(combinedProtocol.ToString(), listViewGroup);
                    listViewItem.Tag = combinedProtocol;
                    listProtocols.Items.Add(listViewItem);
                }
            }

            listProtocols.ResumeLayout();
        }

        internal void Initialize(MainLogic mainLogic)
        {
            this.mainLogic = mainLogic;
        }

        /// <summary>
        /// The library is always refreshed, but the hardware list is loaded only when connected;
        /// otherwise it stays empty and Apply keeps its current state.
        /// </summary>
        internal void SetHardware(IGeneralHardware hardware)
        {
            this.combinedProtocols = mainLogic.DeviceSync.CombinedProtocolList;

            this.listHwProtocols.Items.Clear();

            this.LoadModuleProtocols();

            if (!hardware.Connected)
            {
                return;
            }

            this.combinedProtocols.Load();

            // ReadHwProtocols enables Apply, so it is turned off again because a freshly loaded
            // list has nothing to save.
            this.ReadHwProtocols();
            buttonApply.Enabled = false;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Ignores clicks whose args are MouseEventArgs from a non-left button; null or plain
            // EventArgs, as passed by keyboard clicks or other handlers, go through.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left) { return; }
            if (listProtocols.SelectedIndices.Count + this.combinedProtocols.Count > MaxCombinedProtocols)
            {
                SuiteMessage.Show(this, mainLogic.Configuration, ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.ErrorTooManyProtocols, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            foreach (ListViewItem listViewItem in listProtocols.SelectedItems)
            {
                CombinedProtocol combinedProtocol = (CombinedProtocol)listViewItem.Tag;

                // No skips this protocol; Yes goes on to create one under the same name.
                if (this.combinedProtocols.Contains(combinedProtocol.Name))
                {
                    string message = string.Format(Resources.ProtocolAlreadyExistsReplace, combinedProtocol.Name);
                    if (SuiteMessage.Show(this, mainLogic.Configuration, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        continue;
                    }
                }
                // The new entry gets the null module id; each module protocol becomes a child item
                // whose setup that module's ModuleSync fills in.
                ICombinedProtocol hardwareProtocol = this.combinedProtocols.NewCombinedProtocol(combinedProtocol.Name,
                                                                                                ModuleId.NullModule);
                foreach (Protocol protocol in combinedProtocol.Protocols)
                {
                    IModuleLogic moduleLogic = protocol.Module;
                    IProtocol hardwareProtocolItem = hardwareProtocol.AddProtocol(moduleLogic.ModuleId.ToDeviceModuleId());
                    moduleLogic.ModuleSync.GetProtocolSetup(protocol.Name, hardwareProtocolItem);

                    // testsIndex is the test's position in the whole combined sequence, while
                    // linkedTestSetupsIndex counts only this module's tests to pick its entry in
                    // TestSetups. For tests from modules A, B, A, module A links TestSetups[0] at
                    // position 0 and TestSetups[1] at position 2, and B links TestSetups[0] at
                    // position 1. TestSetups must hold at least as many entries as the module has
                    // tests here.
                    int linkedTestSetupsIndex = 0;
                    int testsIndex = 0;
                    foreach (Test test in combinedProtocol.Tests)
                    {
                        if (test.ModuleId == hardwareProtocolItem.ModuleId)
                        {
                            hardwareProtocol.AddTest(hardwareProtocolItem.TestSetups[linkedTestSetupsIndex], testsIndex);
                            linkedTestSetupsIndex++;
                        }
                        testsIndex++;
                    }
                }
            }
            // Rebuilding also enables Apply, marking the additions as unsaved.
            this.ReadHwProtocols();
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left) { return; }
            if (listHwProtocols.SelectedIndices.Count == 0)
            {
                return;
            }

            // Only the first selected entry moves. Clearing items in ReadHwProtocols drops the
            // selection, so it is restored at the new position; e.g. index 3 is swapped with 2 and
            // then 2 is selected.
            int index = listHwProtocols.SelectedIndices[0];
            if (index == 0)
            {
                return;
            }
            this.combinedProtocols.Swap(index, index - 1);

            this.ReadHwProtocols();

            listHwProtocols.SelectedIndices.Add(index - 1);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left) { return; }
            if (listHwProtocols.SelectedIndices.Count == 0)
            {
                return;
            }
            int index = listHwProtocols.SelectedIndices[0];
            // The last entry cannot move further down.
            if (index == listHwProtocols.Items.Count - 1)
            {
                return;
            }
            this.combinedProtocols.Swap(index, index + 1);

            this.ReadHwProtocols();

            listHwProtocols.SelectedIndices.Add(index + 1);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left) { return; }
            if (listHwProtocols.SelectedIndices.Count == 0)
            {
                return;
            }

            // Indices are copied, sorted ascending and removed from the highest down, so earlier
            // removals don't shift those still pending: with 1 and 3 selected, 3 goes first and
            // then 1, whereas removing 1 first would make index 3 hit the entry originally at 4.
            int count = listHwProtocols.SelectedIndices.Count;
            int[] protocolsToRemove = new int[count];
            for (int i = 0; i < count; i++)
            {
                protocolsToRemove[i] = listHwProtocols.SelectedIndices[i];
            }

            Array.Sort(protocolsToRemove);

            for (int i = count - 1; i >= 0; i--)
            {
                this.combinedProtocols.RemoveCombinedProtocol(protocolsToRemove[i]);
            }

            this.ReadHwProtocols();
        }

        /// <summary>
        /// Unsaved entries are drawn bold. Up and Down are enabled whenever any entry exists, and
        /// their handlers check the selection themselves. Apply is always enabled here, so callers
        /// with nothing left to save turn it off afterwards.
        /// </summary>
        private void ReadHwProtocols()
        {
            listHwProtocols.SuspendLayout();
            listHwProtocols.Items.Clear();

            foreach (ICombinedProtocol combinedProtocol in this.combinedProtocols.Protocols)
            {
                ListViewItem listViewItem = listHwProtocols.Items.Add(combinedProtocol.ToString());
                if (!combinedProtocol.ChangesSaved)
                {
                    listViewItem.Font = this.boldFont;
                }
            }

            if (listHwProtocols.Items.Count > 0)
            {
                this.buttonUp.Enabled = true;
                this.buttonDown.Enabled = true;
            }
            else
            {
                this.buttonUp.Enabled = false;
                this.buttonDown.Enabled = false;
            }

            listHwProtocols.ResumeLayout();
            buttonApply.Enabled = true;
        }

        /// <summary>
        /// Double-clicking the library acts as Add, but only while Add is enabled, e.g. not when
        /// there is no connection.
        /// </summary>
        private void listProtocols_DoubleClick(object sender, EventArgs e)
        {
            if (this.buttonAdd.Enabled)
            {
                this.buttonAdd_Click(sender, e);
            }
        }

        /// <summary>
        /// On NotSupportedByFirmwareException an error is shown and Apply stays enabled, so the
        /// changes still count as unsaved; other exceptions are not caught here. After a save,
        /// ReadHwProtocols clears the bold marks before Apply is disabled.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            try
            {
                if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left) { return; }
                this.combinedProtocols.Save();
                SuiteMessage.Show(this, mainLogic.Configuration, Resources.TransferCompletedSuccessfully, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.ReadHwProtocols();
                buttonApply.Enabled = false;
            }
            catch (NotSupportedByFirmwareException)
            {
                SuiteMessage.Show(this, mainLogic.Configuration, Resources.ProtocolTransferFailed, MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Up and Down need exactly one selected entry; Remove needs at least one.
        /// </summary>
        private void listHwProtocols_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool oneItemIsSelected = listHwProtocols.SelectedItems.Count == 1;
            buttonUp.Enabled = oneItemIsSelected;
            buttonDown.Enabled = oneItemIsSelected;
            buttonRemove.Enabled = listHwProtocols.SelectedItems.Count >= 1;

        }

        private void HardwareProtocolManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The OK and Cancel buttons set DialogResult; any other result closes without further
            // steps.
            switch (this.DialogResult)
            {
                case System.Windows.Forms.DialogResult.Cancel:
                    this.CloseCancel(e);
                    break;
                case System.Windows.Forms.DialogResult.OK:
                    this.CloseOk(e);
                    break;
            }
        }

        /// <summary>
        /// Pending changes are saved through the Apply handler with null args, which pass its mouse
        /// guard; the close itself proceeds whatever the outcome.
        /// </summary>
        private void CloseOk(FormClosingEventArgs e)
        {
            if (this.buttonApply.Enabled)
            {
                this.buttonApply_Click(null, null);
            }
        }

        /// <summary>
        /// With pending changes the user chooses: Cancel sets e.Cancel and keeps the form open, Yes
        /// saves and closes, No closes without saving.
        /// </summary>
        private void CloseCancel(FormClosingEventArgs e)
        {
            if (this.buttonApply.Enabled)
            {
                switch (SuiteMessage.Show(this, mainLogic.Configuration, Resources.DoYouWantToSaveChanges,
                                          MessageBoxButtons.YesNoCancel,
                                          MessageBoxIcon.Question))
                {
                    case System.Windows.Forms.DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                    case System.Windows.Forms.DialogResult.Yes:
                        this.buttonApply_Click(null, null);
                        break;
                }
            }
        }

        private void HardwareProtocolManagerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.boldFont.Dispose();
        }
    }
}
