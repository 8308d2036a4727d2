/*
 * Lets the user pick, create, copy, import, export, rename, delete and reorder protocols, where
 * each protocol holds an ordered list of tests, and opens the per-test settings dialog. On load it
 * fills the local protocols list, the combo box and the parallel protocolGuids list from the
 * setting holder's visible protocols, then LoadProtocol puts a copy of the chosen protocol in
 * currentProtocol. Edits change currentProtocol and the local list and set IsDirty; changes to the
 * protocol list reach the setting holder only when OK or Apply pass ValidateCurrentProtocol and
 * AttemptSave. Before changing the combo box from code, the form sets
 * selectedProtocolComboBoxChange so SelectedIndexChanged skips one reload. Most handlers end by
 * calling UpdateButtons, which recomputes which buttons are enabled from the current state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using SELDAVEX.Common.DatabaseInterface;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.UI;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;

using Button = ZALNERO.Common.UI.Button;
using ComboBox = ZALNERO.Common.UI.ComboBox;
using GroupBox = ZALNERO.Common.UI.GroupBox;
using Label = ZALNERO.Common.UI.Label;
using ListView = ZALNERO.Common.UI.ListView;
using ToolTip = ZALNERO.Common.UI.ToolTip;

namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// Summary description for ProtocolSetupDialog.
    /// </summary>
    public class ProtocolSetupDialog : GradientForm
    {
        /// <summary>
        /// Kept for its SuiteId, which import passes to the protocol compatibility check.
        /// </summary>
        private readonly IConfiguration configuration;

        /// <summary>
        /// Passed to SettingsDialog, and used by OK to reload the saved protocol into its setting
        /// holder.
        /// </summary>
        private readonly TestManager testManager;

        /// <summary>
        /// GUID strings in the same order as the combo box items, so a combo index finds its
        /// protocol; UpdateProtocolList clears and rebuilds both together.
        /// </summary>
        private readonly List<string> protocolGuids = new List<string>();

        /// <summary>
        /// Source of the visible protocols and target of AttemptSave's updates, additions, removals
        /// and SaveSettings.
        /// </summary>
        private readonly SettingHolder settingHolder;

        /// <summary>
        /// GUID string of the protocol being edited; the empty string means no protocol, and most
        /// handlers return early in that case.
        /// </summary>
        private string currentGuid;

        /// <summary>
        /// Protocol under edit. CheckforChangesPromptAndReload and AttemptSave can set it to null,
        /// which is why many readers check for null.
        /// </summary>
        private ProtocolSettings currentProtocol = new ProtocolSettings(false);

        /// <summary>
        ///  The print wizard.
        /// </summary>
        private readonly IPrintWizard printWizard;

        private Button importButton;

        /// <summary>
        /// Backing field of IsDirty; some handlers write it directly to change the flag without the
        /// setter's button updates.
        /// </summary>
        private bool isDirty;

        /// <summary>
        /// Name of the protocol LoadProtocol last found; UpdateProtocolList writes it back to the
        /// selected entry when currentProtocol is null.
        /// </summary>
        private string lastProtocolName = "";
        private GroupBox groupBoxAvailableTests;
        /// <summary>
        /// Holds the available tests; the constructor adds one OAE entry, the only type AddTest
        /// accepts.
        /// </summary>
        private ListView testSelectionListView;
        private ColumnHeader columnHeader2;
        private ImageList imageList1;
        /// <summary>
        /// Rows mirror currentProtocol.Tests index for index; remove, up and down change both at
        /// the same index to keep them aligned.
        /// </summary>
        private ListView selectedListView;
        private ColumnHeader columnHeader1;
        private Label labelSelectedProtocol;
        private Button removeTestButton;
        private Button addButton;
        private GroupBox groupBoxSelectedTests;
        private Button downButton;
        private Button upButton;
        private Button settingsButton;
        private GroupBox groupBoxProtocols;
        public ComboBox selectedProtocolComboBox;
        private Button exportButton;
        private Button newButton;
        private Button buttonApply;
        private SaveFileDialog exportFileDialog;
        private ColorDialog colorDialog1;
        private Button buttonOk;
        private Button buttonCancel;
        private OpenFileDialog ImportFileDialog;
        private ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set by delete so OK, Apply and Cancel treat the dialog as changed even though isDirty is
        /// cleared; Apply resets it after a save.
        /// </summary>
        private bool protocolDeleted;

        /// <summary>
        /// Local working list shown in the combo box; AttemptSave makes the setting holder's list
        /// match it.
        /// </summary>
        private List<ProtocolSettings> protocols;

        /// <summary>
        /// Combo index seen after the last handled change: used to ignore events that do not change
        /// the index, to restore the selection when the user keeps unsaved changes, and in the name
        /// uniqueness check.
        /// </summary>
        private int previousProtocolIndex = -1;

        /// <summary>
        ///  Ensures that the loaded and displayed protocol is updated in the GUI only once.
        /// </summary>
        private bool selectedProtocolComboBoxChange;

        private Button printWizardButton;
        private Button deleteButton;

        /// <summary>
        /// Setting the flag also enables or disables Apply and OK, so assigning false turns both
        /// buttons off.
        /// </summary>
        public bool IsDirty
        {
            get => this.isDirty;

            set
            {
                this.isDirty = value;
                this.buttonApply.Enabled = value;
                this.buttonOk.Enabled = value;
            }
        }

        /// <summary>
        /// Only a successful Apply sets this, and nothing in the class sets it back, so it stays
        /// true for the rest of the dialog's life.
        /// </summary>
        public bool ApplyPressed { get; private set; }

        /// <summary>
        /// Read once from the configuration in the constructor and passed to each SettingsDialog.
        /// </summary>
        private bool HasPressure { get; }
        private bool HasEclipseSupport { get; }

        /// <param name="configuration">Used for checking availabel hardware and resources.</param>
        /// <param name="testManager">Used for protocol access.</param>
        /// <param name="settingHolder">Used for access to all non-volatile settings in the module.</param>
        /// <param name="selectedProtocolGuid">Used to determine which protocol is initially selected.</param>
        public ProtocolSetupDialog(IConfiguration configuration, TestManager testManager, SettingHolder settingHolder, string selectedProtocolGuid)
        {
            this.HasPressure = configuration.HasPressure;
            this.HasEclipseSupport = configuration.AllowConnect(ZALNERO.Common.GeneralHardware.HardwareId.ECLIPSE);

            // Controls must exist before UpdateResources and the MaxLength assignment below touch
            // them.
            this.InitializeComponent();
            this.UpdateResources();

            this.printWizard = Tools.GetPrintWizard(testManager.SuiteControl, "");
            // Limits how many characters a typed protocol name may have.
            this.selectedProtocolComboBox.MaxLength = SuiteConstants.ProtocolNameLength;
            this.configuration = configuration;
            this.testManager = testManager;
            this.settingHolder = settingHolder;
            // Only remembered here; the Load handler fills the lists and loads this protocol.
            this.currentGuid = selectedProtocolGuid;

            // Add the OAE test entry to the available test list by default
            var listItem = new ListViewItem(TEStatics.TestTypeString(TestType.OAE))
            {
                Tag = TestType.OAE
            };
            // The item's text, not its Tag, is what addButton_Click compares to map the entry back
            // to a test type.
            this.testSelectionListView.Items.Add(listItem);

        }

        /// <summary>
        /// Overwrites the captions set by InitializeComponent with texts from the suite resources,
        /// so it must run after it.
        /// </summary>
        private void UpdateResources()
        {
            this.Text = Resources.ProtocolSetupDialogHeader;
            this.groupBoxProtocols.Text = Resources.GroupBoxHeaderProtocols;
            this.labelSelectedProtocol.Text = Resources.LabelSelectedProtocolColon;
            this.printWizardButton.Text = Resources.ButtonPrintWizard;

            this.deleteButton.Text = Resources.ButtonDelete;
            this.importButton.Text = Resources.ButtonImport;
            this.newButton.Text = Resources.ButtonNew;
            this.exportButton.Text = Resources.ButtonExport;

            this.groupBoxAvailableTests.Text = Resources.GroupBoxHeaderAvailableTests;
            this.addButton.Text = Resources.ButtonAdd;

            this.groupBoxSelectedTests.Text = Resources.GroupBoxHeaderSelectedTests;
            this.settingsButton.Text = Resources.ButtonSettings;
            this.removeTestButton.Text = Resources.ButtonRemove;

            this.buttonOk.Text = Resources.OkButton;
            this.buttonCancel.Text = Resources.CancelButton;
            this.buttonApply.Text = Resources.ApplyButton;

            this.ImportFileDialog.Title = Resources.ImportProtocolDialogHeader;
            this.exportFileDialog.Title = Resources.ExportProtocolDialogHeader;
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            // A MouseEventArgs of exactly that type from a button other than the left returns
            // early; null or any other argument type, as when another handler forwards its own
            // arguments, goes on.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            if (this.currentGuid == "")
            {
                return;
            }

            // Index of the selected test, or 0 with none selected, so the settings dialog opens on
            // that test.
            var saveIndex = 0;
            if (this.selectedListView.SelectedIndices.Count > 0)
            {
                saveIndex = this.selectedListView.SelectedIndices[0];
            }

            // Snapshot taken before the dialog edits currentProtocol in place, restored if the
            // user cancels.
            var saveprotocol = this.currentProtocol.Copy;
            this.Cursor = Cursors.WaitCursor;
            // The wait cursor covers only construction of the settings dialog, not the time it is
            // shown.
            var settingsDialog = new SettingsDialog(this.currentProtocol, this.testManager, saveIndex, this.HasPressure, this.HasEclipseSupport);
            this.Cursor = Cursors.Arrow;
            var dialogResult = settingsDialog.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                if (settingsDialog.IsDirty)
                {
                    this.IsDirty = true;
                }
            }
            else if (dialogResult == DialogResult.Cancel)
            {
                // Cancel restores the snapshot; a protocol not flagged new is then replaced by a
                // fresh copy from the setting holder through LoadProtocol, while a new one keeps
                // the snapshot. Any other dialog result changes nothing here.
                this.currentProtocol = saveprotocol;
                if (!this.currentProtocol.IsNew)
                {
                    this.LoadProtocol(this.currentGuid);
                }
            }

            // Update the test names in the selected list
            this.UpdateTestList();
            this.UpdateButtons();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // Assumes an available test is selected; UpdateButtons enables the add button only
            // when one is.
            var selectedItem = this.testSelectionListView.SelectedItems[0];
            var testType = TestType.None;

            // The Type and String need to look like this
            if (selectedItem.Text == TEStatics.TestTypeString(TestType.DPOAE))
            {
                testType = TestType.DPOAE;
            }
            else if (selectedItem.Text == TEStatics.TestTypeString(TestType.OAE))
            {
                testType = TestType.OAE;
            }
            else if (selectedItem.Text == TEStatics.TestTypeString(TestType.Eclipse))
            {
                testType = TestType.Eclipse;
            }

            this.AddTest(testType);
            this.UpdateButtons();
            this.IsDirty = true;
        }

        /// <summary>
        ///  The double click event handler for the available tests.
        /// </summary>
        /// <param name="sender">this</param>
        /// <param name="e">EventArgs</param>
        private void testSelectionListView_DoubleClick(object sender, EventArgs e)
        {
            // Going through Enabled means a double click cannot add a test while the add button is
            // off, for example for ultralink protocols.
            if (this.addButton.Enabled)
            {
                this.addButton_Click(sender, e);
            }
        }

        private void AddTest(TestType type)
        {
            // Only OAE tests are added, and only while a protocol is loaded; anything else returns
            // without change.
            if (this.currentGuid == "" || type != TestType.OAE)
            {
                return;
            }

            // The new test gets default settings and is named after the enum value, so an OAE test
            // is named "OAE".
            var newTest = new TestSettings(false);
            newTest.CreateDefault();
            newTest.Testtype = type;
            newTest.IsNew = true;
            newTest.Name = type.ToString();

            this.currentProtocol.Tests.Add(newTest);

            // UpdateTestList right after clears the view and rebuilds it from
            // currentProtocol.Tests, so the list ends up matching the model.
            this.selectedListView.Items.Add((ListViewItem)this.testSelectionListView.SelectedItems[0].Clone());
            this.UpdateTestList();
            this.UpdateButtons();
        }

        /// <summary>
        /// Shows one row per test in currentProtocol.Tests, in order; a test with no TestLineData
        /// gets the unconfigured text in parentheses after its name. currentProtocol must not be
        /// null here.
        /// </summary>
        private void UpdateTestList()
        {
            this.selectedListView.Items.Clear();
            foreach (var test in this.currentProtocol.Tests)
            {
                var name = test.Name;
                if (test.TestLineData.Count == 0)
                {
                    name += $" ({ZALNERO.TEOAE.TECommon.Properties.Resources.String_Unconfigured})";
                }

                var item = new ListViewItem(name);
                this.selectedListView.Items.Add(item);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // With no changes the dialog closes at once; otherwise Yes closes it as cancelled and
            // No sets DialogResult.None, which keeps the modal form open.
            if (this.IsDirty || this.protocolDeleted)
            {
                var button = TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.AreYouSureCancel, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (button == DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.IsDirty = false;
                }
                else if (button == DialogResult.No)
                {
                    this.DialogResult = DialogResult.None;
                }
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // When validation fails, the combo text is set back to the protocol's stored name.
            if (!this.ValidateCurrentProtocol())
            {
                this.selectedProtocolComboBox.Text = this.currentProtocol.Name;
            }
            else
            {
                // The dialog closes only after a successful save.
                if (this.AttemptSave())
                {
                    // reload the protocol to enable the estimation
                    this.testManager.SettingHolderObj.LoadProtocol(this.currentProtocol);
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        /// <summary>
        ///  Saves all temporary protocols, this let's the user try temporary protocols.
        /// </summary>
        private bool AttemptSave()
        {
            // do not keep protocols with the same name
            foreach (var prot in this.protocols)
            {
                // A trimmed name that another protocol, told apart by GUID, already uses is
                // refused. Example: A has guid1 and B has guid2; editing guid2 and typing "A"
                // shows the message and returns false.
                if (prot.Name == this.selectedProtocolComboBox.Text.Trim() && prot.GuidString != this.currentGuid)
                {
                    TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.String_SameProtocolName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    this.selectedProtocolComboBox.Focus();
                    return false;
                }
            }

            // Name and tests are checked only when the combo box has entries or the protocol is
            // new; otherwise currentProtocol is set to null before UpdateProtocol.
            if (this.selectedProtocolComboBox.Items.Count > 0 || this.currentProtocol.IsNew)
            {
                //Name
                if (this.selectedProtocolComboBox.Text.Trim() == "")
                {
                    TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.String_ProtocolName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    this.selectedProtocolComboBox.Focus();
                    return false;
                }

                // A changed name marks the dialog dirty so the save below is not skipped by the
                // early return.
                if (this.selectedProtocolComboBox.Text.Trim() != this.currentProtocol.Name)
                {
                    this.currentProtocol.Name = this.selectedProtocolComboBox.Text.Trim();
                    this.IsDirty = true;
                }

                //Save Tests

                //at least one Test
                if (this.currentProtocol.Tests.Count <= 0)
                {
                    TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.String_AddTestBefore, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return false;
                }

                if (!this.currentProtocol.IsValid)
                {
                    TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.UnconfiguredTests, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                this.currentProtocol = null;
            }

            // With no edits and no deletion there is nothing to write, so the call succeeds
            // without touching the setting holder.
            if (!this.isDirty && !this.protocolDeleted)
            {
                return true;
            }

            // Order: store the current protocol, make the holder's list match the local one,
            // rebuild the combo box without starting a reload, then write the settings.
            this.settingHolder.UpdateProtocol(this.currentProtocol);

            this.UpdateGlocalProtocolList();

            this.UpdateProtocolList(false);

            this.settingHolder.SaveSettings();

            return true;
        }

        private void removeTestButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            if (this.currentGuid == "" || this.selectedListView.SelectedItems.Count == 0)
            {
                return;
            }

            // MultiSelect is off, so at most one row is selected and the model and view lose the
            // same index.
            var index = this.selectedListView.SelectedIndices[0];
            this.currentProtocol.Tests.RemoveAt(index);

            foreach (ListViewItem item in this.selectedListView.SelectedItems)
            {
                this.selectedListView.Items.Remove(item);
            }

            this.IsDirty = true;

            this.UpdateButtons();
        }

        private void printWizButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // The wizard starts from the protocol's template id; only a different id afterwards is
            // stored, and only then is the dialog marked dirty.
            var saveId = this.currentProtocol.PrintTemplateID;
            this.printWizard.TemplateId = saveId;

            this.printWizard.Print(PrintMode.TEContext);
            if (saveId == this.printWizard.TemplateId)
            {
                return;
            }

            this.currentProtocol.PrintTemplateID = this.printWizard.TemplateId;
            this.IsDirty = true;
        }

        private void newButton_Click
	    (object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // Unsaved changes must be discarded first; declining aborts. Accepting leaves
            // currentProtocol null, so it is reloaded below.
            if (!this.CheckforChangesPromptAndReload())
            {
                return;
            }

            if (this.currentProtocol == null)
            {
                this.LoadProtocol(this.currentGuid);
            }

            // DropDown lets the user type the new protocol's name.
            this.selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            // With a protocol loaded and Yes answered, the new protocol is a copy with a fresh
            // GUID, the copy suffix on its name and no region; otherwise it starts empty with a
            // blank name and no tests.
            if (this.currentGuid != "" && TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.String_CreateProtocolCopy, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.selectedProtocolComboBoxChange = true; //so that selection update doesnt kick in
                this.currentProtocol = this.currentProtocol.Copy;
                this.currentProtocol.Guid = Guid.NewGuid();
                this.currentProtocol.Name += ZALNERO.TEOAE.TECommon.Properties.Resources.String_Copy;
                this.currentProtocol.Region = RegionCode.NOT_SPECIFIED;
            }
            else
            {
                this.selectedListView.Items.Clear();
                this.selectedProtocolComboBox.Text = "";
                this.currentProtocol = new ProtocolSettings(false);
            }

            // The new protocol is writable, becomes current and joins only the local list;
            // UpdateProtocolList selects it by its GUID.
            this.currentProtocol.IsNew = true;
            this.currentProtocol.ReadOnly = false;
            this.currentGuid = this.currentProtocol.GuidString;
            this.protocols.Add(this.currentProtocol);
            this.UpdateProtocolList(false);

            this.UpdateButtons();
            this.selectedProtocolComboBox.Focus();
            this.IsDirty = true;

            // The flag is cleared in case no selection event used it, and the index is recorded so
            // later events compare against the new entry.
            this.selectedProtocolComboBoxChange = false;
            this.previousProtocolIndex = this.selectedProtocolComboBox.SelectedIndex;
        }

        /// <summary>
        /// Looks up guid among the setting holder's visible protocols and edits a copy, so the
        /// stored protocol is untouched until a save.
        /// </summary>
        private void LoadProtocol(string guid)
        {
            //PROTOCOL*****
            var tmpProtocols = this.settingHolder.GetVisibleProtocols();
            // Cleared first so a GUID that is not found leaves no protocol selected.
            this.currentGuid = "";
            foreach (var protocol in tmpProtocols)
            {
                if (protocol.GuidString != guid)
                {
                    continue;
                }

                this.currentProtocol = protocol.Copy;
                this.currentGuid = guid;
                this.lastProtocolName = this.currentProtocol.Name;
                break;
            }

            //Selectedtest *****
            if (this.currentGuid != "")
            {
                // Setting SelectedIndex can raise SelectedIndexChanged, which returns early when
                // the index equals previousProtocolIndex or the suppression flag is set.
                for (var i = 0; i < this.protocolGuids.Count; ++i)
                {
                    if (this.protocolGuids[i] == this.currentGuid)
                    {
                        this.selectedProtocolComboBox.SelectedIndex = i;
                        break;
                    }
                }

                // Rows here show bare test names; UpdateTestList adds the unconfigured marker.
                this.selectedListView.Items.Clear();
                foreach (var test in this.currentProtocol.Tests)
                {
                    var item = new ListViewItem(test.Name);
                    this.selectedListView.Items.Add(item);
                }
            }
            else if (tmpProtocols.Count > 0)
            {
                // Shown only when the GUID was not found while the holder has protocols; an empty
                // holder is not an error.
                TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.String_ErrorLoadingProtocol, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }


            // Selecting the first rows enables the buttons that need a selection.
            if (this.selectedListView.Items.Count > 0)
            {
                this.selectedListView.SelectedIndices.Add(0);
            }

            if (this.testSelectionListView.Items.Count > 0)
            {
                this.testSelectionListView.SelectedIndices.Add(0);
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Replaces the local list with the setting holder's visible protocols, dropping local
        /// additions and removals, and refills the combo names while appending each GUID to
        /// protocolGuids.
        /// </summary>
        private void ReLoadProtocols()
        {
            // get visible protocols
            this.protocols = this.settingHolder.GetVisibleProtocols();

            // prevent selection change
            if (this.protocols.Count > 0)
            {
                this.selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }

            // set guids
            this.selectedProtocolComboBox.Items.Clear();
            foreach (var prot in this.protocols)
            {
                this.selectedProtocolComboBox.Items.Add(prot.Name);
                this.protocolGuids.Add(prot.GuidString);
            }
        }

        private void selectedProtocolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An event that leaves the index unchanged does nothing.
            if (this.selectedProtocolComboBox.SelectedIndex == this.previousProtocolIndex)
            {
                return;
            }

            // reset protocol change flag
            if (this.selectedProtocolComboBoxChange)
            {
                this.selectedProtocolComboBoxChange = false;
                return;
            }

            if (this.isDirty)
            {
                // When the user keeps the changes, the combo box goes back to the previous index
                // with the flag set so that event is swallowed. When the user discards them, the
                // reload has rebuilt the combo box, so the chosen index is set again, again with
                // the flag set.
                var toIndex = this.selectedProtocolComboBox.SelectedIndex;
                if (!this.CheckforChangesPromptAndReload())
                {
                    this.selectedProtocolComboBoxChange = true; //so that everything doesnt get screwed up
                    this.selectedProtocolComboBox.SelectedIndex = this.previousProtocolIndex;
                    this.selectedProtocolComboBox.Focus();
                    return;
                }

                this.selectedProtocolComboBoxChange = true;
                this.selectedProtocolComboBox.SelectedIndex = toIndex;
            }


            var index = this.selectedProtocolComboBox.SelectedIndex;
            // Loads only when the index points at a known GUID.
            if (index >= 0 && index < this.protocolGuids.Count)
            {
                this.LoadProtocol(this.protocolGuids[index]);
            }

            this.selectedProtocolComboBox.Focus();
            this.previousProtocolIndex = this.selectedProtocolComboBox.SelectedIndex;

            //if protocol is read-only prevent modiciation of the names
            if (this.protocols[this.selectedProtocolComboBox.SelectedIndex].isReadOnly)
            {
                this.selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                this.selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }

            // For a protocol that is not temporary, its GUID becomes currentGuid and is copied
            // onto the setting holder's CurrentProtocol.
            if (this.currentProtocol != null && !this.currentProtocol.Temporary)
            {
                this.currentGuid = this.currentProtocol.GuidString;

                // update current protocol pointer
                this.settingHolder.CurrentProtocol.Guid = this.currentProtocol.Guid;
            }
        }

        /// <summary>
        /// Returns true when there are no changes or the user agrees to lose them, and false on
        /// Cancel. On agreement it reloads the protocols, sets currentProtocol to null, rebuilds
        /// the combo box without starting a load and clears IsDirty; callers reload currentProtocol
        /// after a true result when it is null.
        /// </summary>
        private bool CheckforChangesPromptAndReload()
        {
            if (!this.isDirty)
            {
                return true;
            }

            // check if the user wants to loose the changes
            if (TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.String_DiscardUnsavedSettings, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return false;
            }

            // reload all protocols
            this.ReLoadProtocols();

            this.currentProtocol = null;
            this.UpdateProtocolList(false);

            this.IsDirty = false;

            return true;
        }

        /// <summary>
        /// A selection change only updates which buttons are enabled.
        /// </summary>
        private void selectedListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        private void testSelectionListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        /// <summary>
        /// Forwards the double click's arguments, so the left-button check in settingsButton_Click
        /// still applies.
        /// </summary>
        private void selectedListView_DoubleClick(object sender, EventArgs e)
        {
            this.settingsButton_Click(sender, e);
        }

        private void upButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            if (this.currentGuid == "" || this.selectedListView.SelectedItems.Count == 0) //No current protocol or none selected
            {
                return;
            }

            // The test is moved in the view and in currentProtocol.Tests at the same positions.
            // Example: tests [A, B, C] with B at index 1 become [B, A, C].
            var index = this.selectedListView.SelectedIndices[0];

            // The top row cannot move up.
            if (index <= 0) //Check if there's more to move
            {
                return;
            }

            var item = this.selectedListView.SelectedItems[0];
            this.selectedListView.Items.RemoveAt(index);

            this.selectedListView.Items.Insert(index - 1, item);
            var test = this.currentProtocol.Tests[index];
            this.currentProtocol.Tests.RemoveAt(index);
            this.currentProtocol.Tests.Insert(index - 1, test);
            this.IsDirty = true;
            // Focus goes back to the list so the moved row stays highlighted.
            this.selectedListView.Focus();
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            if (this.currentGuid == "" || this.selectedListView.SelectedItems.Count == 0) // No current protocol or none selected
            {
                return;
            }

            // Example: tests [A, B, C] with B at index 1 become [A, C, B]; the last row cannot
            // move down.
            var index = this.selectedListView.SelectedIndices[0];

            if (index >= this.selectedListView.Items.Count - 1) // Check if there's more to move
            {
                return;
            }

            var item = this.selectedListView.SelectedItems[0];
            this.selectedListView.Items.RemoveAt(index);

            this.selectedListView.Items.Insert(index + 1, item);
            var test = this.currentProtocol.Tests[index];
            this.currentProtocol.Tests.RemoveAt(index);
            this.currentProtocol.Tests.Insert(index + 1, test);
            this.IsDirty = true;
            this.selectedListView.Focus();
        }

        /// <summary>
        /// Order matters: ReLoadProtocols fills the protocols and GUIDs that LoadProtocol uses to
        /// select the combo entry, and UpdateTestList then adds the unconfigured markers.
        /// </summary>
        private void ProtocolSetupDialog_Load(object sender, EventArgs e)
        {
            this.ReLoadProtocols();
            this.LoadProtocol(this.currentGuid);
            this.UpdateTestList();
            this.UpdateButtons();
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // The suggested file name is the combo text without characters that are invalid in
            // file names.
            var suggestedFilename = Tools.RemoveInvalidFileNameChars(this.selectedProtocolComboBox.Text);

            //Query as to whether or not need some safety mode
            if (TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.String_saveAsReadOnly, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.currentProtocol.isReadOnly = true;
            }
            else
            {
                this.currentProtocol.isReadOnly = false;
            }

            this.exportFileDialog.FileName = suggestedFilename;
            this.exportFileDialog.Filter = $"TE protocol (*.{TEConstants.sessionExtension})|*.{TEConstants.sessionExtension}";
            this.exportFileDialog.FilterIndex = 1;
            this.exportFileDialog.RestoreDirectory = true;
            this.exportFileDialog.Tag = "ExportProtocolDialog";

            if (this.exportFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The file has a root named "TEOAEExport" holding the protocol's XML, plus a
                // "PrintTemplate" element when the wizard returns a template; import reads both
                // back by tag name.
                var document = XmlHelper.CreateDocument("TEOAEExport");
                this.currentProtocol.SaveToXML(document.DocumentElement);

                var template = this.printWizard?.GetTemplate(this.currentProtocol.PrintTemplateID);

                if (template != null)
                {
                    XmlHelper.AddElement(document.DocumentElement, "PrintTemplate", template);
                }

                document.Save(this.exportFileDialog.FileName);
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // Apply validates and saves as OK does but keeps the dialog open.
            if (!this.ValidateCurrentProtocol())
            {
                this.selectedProtocolComboBox.Text = this.currentProtocol.Name;
            }
            else
            {
                if (this.AttemptSave())
                {
                    // The flags are written directly, so only Apply is disabled here and OK keeps
                    // its state.
                    this.ApplyPressed = true;
                    this.isDirty = false;
                    this.protocolDeleted = false;
                    this.buttonApply.Enabled = false;
                }
            }
        }

        private void importButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            if (!this.CheckforChangesPromptAndReload())
            {
                return;
            }

            if (this.currentProtocol == null)
            {
                this.LoadProtocol(this.currentGuid);
            }

            // A single existing file with the protocol extension may be chosen.
            this.ImportFileDialog.FileName = "*." + TEConstants.sessionExtension;
            this.ImportFileDialog.Filter = $"TE Protocol (*.{TEConstants.sessionExtension})|*.{TEConstants.sessionExtension}";
            this.ImportFileDialog.FilterIndex = 1;
            this.ImportFileDialog.RestoreDirectory = true;
            this.ImportFileDialog.Multiselect = false;
            this.ImportFileDialog.CheckFileExists = true;
            this.ImportFileDialog.Tag = "ImportProtocolDialog";
            if (this.ImportFileDialog.ShowDialog() == DialogResult.OK)
            {
                var doc = XmlHelper.CreateDocument("TEOAEImport");
                // With no resolver, the loader fetches no external entities or DTDs that the file
                // refers to.
                doc.XmlResolver = null;
                doc.Load(this.ImportFileDialog.FileName);
                var importedProtocol = new ProtocolSettings(false);

                // Only the first "Protocol" element under the root is read.
                var element = (XmlElement)doc.DocumentElement.GetElementsByTagName("Protocol")[0];
                importedProtocol.LoadFromXML(element);

                var suiteId = this.configuration.SuiteId;
                // Settings this suite does not support are changed by CompatibilityUpdateSettings,
                // and the user is told.
                if (!importedProtocol.HasCompatibleSettings(suiteId))
                {
                    importedProtocol.CompatibilityUpdateSettings(suiteId);
                    TEMessageBox.Show(this, Resources.ImportedProtocolContainsUnsupportedSettings, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // A fresh GUID keeps the import from sharing an id with an existing protocol; it
                // stays new until saved.
                importedProtocol.IsNew = true;
                importedProtocol.Guid = Guid.NewGuid();

                var templateElement = (XmlElement)doc.DocumentElement.GetElementsByTagName("PrintTemplate")[0];

                if (templateElement != null)
                {
                    var template = templateElement.InnerText;
                    // The template is added to the print wizard only when its inner text is longer
                    // than 10 characters.
                    if (template.Length > 10)
                    {
                        this.printWizard.AddTemplate(template);
                    }
                }

                // A read-only import is refused when the setting holder reports that the protocol
                // already exists.
                if (importedProtocol.isReadOnly && this.settingHolder.ProtocolExists(importedProtocol))
                {
                    TEMessageBox.Show(this, string.Format(ZALNERO.TEOAE.TECommon.Properties.Resources.String_ImportReadOnly, importedProtocol.Name), MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                // The import joins only the local list and becomes current; the rebuilt combo box
                // selects it by GUID and the index is recorded.
                this.protocols.Add(importedProtocol);

                this.currentGuid = importedProtocol.GuidString;
                this.currentProtocol = importedProtocol;
                this.IsDirty = true;

                this.UpdateProtocolList(false);
                this.UpdateTestList();
                this.previousProtocolIndex = this.selectedProtocolComboBox.SelectedIndex;
            }

            this.UpdateButtons();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            if (this.currentGuid == "")
            {
                return;
            }

            // remove the protocol from the list
            for (var i = 0; i < this.protocols.Count; i++)
            {
                if (this.currentGuid != this.protocols[i].GuidString)
                {
                    continue;
                }

                this.protocols.Remove(this.protocols[i]);
                break;
            }

            // update the GUI
            this.UpdateProtocolList(true);

            // needs to save
            this.isDirty = false;
            // The chained assignment sets all three to true, enabling OK and Apply and making
            // Cancel prompt and AttemptSave write even though isDirty is false.
            this.buttonOk.Enabled = this.buttonApply.Enabled = this.protocolDeleted = true;
        }

        /// <summary>
        /// Rebuilds combo names and protocolGuids from protocols in order, selecting the entry
        /// whose GUID is currentGuid and writing the current name into it so renames show. Example:
        /// protocols [P1, P2, P3] with currentGuid P2 selects index 1. When triggerUpdate is false
        /// the flag is set so the selection event is skipped.
        /// </summary>
        private void UpdateProtocolList(bool triggerUpdate)
        {
            this.selectedProtocolComboBoxChange = !triggerUpdate;
            var selectedProtocolComboBoxIndex = -1;

            this.selectedProtocolComboBox.Items.Clear();
            this.protocolGuids.Clear();

            for (var i = 0; i < this.protocols.Count; i++)
            {
                this.protocolGuids.Add(this.protocols[i].GuidString);
                if (this.currentGuid == this.protocols[i].GuidString)
                {
                    selectedProtocolComboBoxIndex = i;
                    // update the protocol name
                    this.protocols[i].Name = this.currentProtocol != null ? this.currentProtocol.Name : this.lastProtocolName;
                }

                this.selectedProtocolComboBox.Items.Add(this.protocols[i].Name);
            }

            if (selectedProtocolComboBoxIndex >= 0)
            {
                this.selectedProtocolComboBox.SelectedIndex = selectedProtocolComboBoxIndex;
            }
            else if (this.protocols.Count > 0)
            {
                // When the current GUID is gone, the first protocol itself, not a copy, becomes
                // current.
                this.currentGuid = this.protocols[0].GuidString;
                this.currentProtocol = this.protocols[0];
                this.selectedProtocolComboBox.SelectedIndex = 0;
            }
            else
            {
                // With no protocols left the tests are cleared, currentGuid becomes empty and the
                // name box cannot be typed into.
                this.selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                // clear the list if no more protocols are available
                this.selectedListView.Items.Clear();
                this.currentGuid = "";
                this.UpdateButtons();
                return;
            }

            // if protocol is read-only prevent modiciation of the names
            if (this.protocols[this.selectedProtocolComboBox.SelectedIndex].isReadOnly)
            {
                this.selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                this.selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Makes the setting holder's list match the local one in two passes. Example: holder {A,
        /// B} and local {A, C} adds C, with its IsNew cleared, and removes B.
        /// </summary>
        private void UpdateGlocalProtocolList()
        {
            var protocolList = this.settingHolder.GetVisibleProtocols();

            // add new protocols
            foreach (var prot in this.protocols)
            {
                if (!this.settingHolder.ContainsProtocol(protocolList, prot))
                {
                    prot.IsNew = false;
                    this.settingHolder.AddProtocol(prot);
                }
            }

            // remove deleted; no need for similar check
            foreach (var prot in protocolList)
            {
                if (!this.settingHolder.ContainsProtocol(this.protocols, prot))
                {
                    this.settingHolder.RemoveProtocol(prot);
                }
            }
        }

        /// <summary>
        /// Updates the buttons.
        /// </summary>
        private void UpdateButtons()
        {
            // check if there is a current protocol
            var count = 0;
            // Defaults used when there is no current protocol: no tests, not new, no protocol
            // type.
            var isnew = false;
            ProtocolType internalProtocolType = ProtocolType.PROTOCOL_NONE;
            if (this.currentProtocol != null)
            {
                isnew = this.currentProtocol.IsNew;
                count = this.currentProtocol.Tests.Count;
                internalProtocolType = this.currentProtocol.type;
            }

            // Print wizard not available for ultralink protocols
            this.printWizardButton.Enabled = internalProtocolType != ProtocolType.PROTOCOL_ULTRALINK;

            // With no protocol loaded, export, delete, settings, OK and Apply are all disabled.
            if (this.currentGuid == "")
            {
                this.exportButton.Enabled = false;
                this.deleteButton.Enabled = false;
                this.settingsButton.Enabled = false;
                this.buttonOk.Enabled = false;
                this.buttonApply.Enabled = false;
            }
            else
            {
                if (this.selectedProtocolComboBox.SelectedIndex >= 0)
                {
                    // New protocols, and ultralink protocols per the selected combo entry, cannot
                    // be deleted, exported or reordered.
                    if (isnew || this.protocols.Count > 0 && this.protocols[this.selectedProtocolComboBox.SelectedIndex].type == ProtocolType.PROTOCOL_ULTRALINK)
                    {
                        this.deleteButton.Enabled = false;
                        this.exportButton.Enabled = false;
                        this.upButton.Enabled = this.downButton.Enabled = false;
                    }
                    else
                    {
                        this.deleteButton.Enabled = true;
                        this.exportButton.Enabled = true;
                        this.upButton.Enabled = this.downButton.Enabled = true;
                    }
                }

                // The settings dialog needs at least one test.
                this.settingsButton.Enabled = count > 0;
            }

            // Adding needs a selected available test, and removing needs a selected test, unless
            // the protocol is ultralink.
            this.addButton.Enabled = this.testSelectionListView.SelectedItems.Count > 0;

            // check for the protocol type (if ultralink do not permit adding
            if (this.currentProtocol != null && this.currentProtocol.type == ProtocolType.PROTOCOL_ULTRALINK)
            {
                this.addButton.Enabled = false;
            }

            this.removeTestButton.Enabled = this.selectedListView.SelectedItems.Count > 0;

            // check for the protocol type (if ultralink do not permit removing
            if (this.currentProtocol != null && this.currentProtocol.type == ProtocolType.PROTOCOL_ULTRALINK)
            {
                this.removeTestButton.Enabled = false;
            }

            if (this.selectedListView.SelectedIndices.Count == 0)
            {
                // Reordering needs a selected test.
                this.upButton.Enabled = this.downButton.Enabled = false;
            }

            // check if we are in a state to bail out
            if (this.currentProtocol != null && this.currentProtocol.IsValid)
            {
                // This block can only turn OK and Apply on for a valid protocol with changes;
                // turning them off happens elsewhere.
                if (this.isDirty || this.protocolDeleted)
                {
                    this.buttonOk.Enabled = true;
                    this.buttonApply.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Validates the current protocol.
        /// </summary>
        private bool ValidateCurrentProtocol()
        {
            // With no protocol left there is nothing to validate.
            if (this.currentGuid == "")
            {
                return true;
            }

            if (this.selectedProtocolComboBox.Text.Trim().Length == 0)
            {
                TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.EmptyText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.selectedProtocolComboBoxChange = true;
                this.selectedProtocolComboBox.Focus();
                return false;
            }

            // ask for rename of the protocol
            var newName = this.selectedProtocolComboBox.Text.Trim();
            // The user is asked only when the protocol already has a name and the typed one
            // differs; No puts the old name back into the combo box.
            if (this.currentProtocol.Name != newName && this.currentProtocol.Name.Length > 0)
            {
                var buttonResult = TEMessageBox.Show(this, string.Format(System.Globalization.CultureInfo.InvariantCulture, ZALNERO.TEOAE.TECommon.Properties.Resources.String_ChangeProtocolname, this.currentProtocol.Name, newName), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // rename the protocol
                if (buttonResult == DialogResult.Yes)
                {
                    this.currentProtocol.Name = newName;
                }
                else
                {
                    // revert back to the old name
                    this.selectedProtocolComboBoxChange = true;
                    this.selectedProtocolComboBox.Text = this.currentProtocol.Name;
                }
            }

            // make sure the name is unique
            var index = 0;
            // A match at any index other than the selected one and previousProtocolIndex counts as
            // a duplicate. Example: items ["A", "B"], with index 1 selected and also previous;
            // typing "A" matches index 0 and returns false.
            foreach (string s in this.selectedProtocolComboBox.Items)
            {
                if (s == this.selectedProtocolComboBox.Text.Trim() && index != this.selectedProtocolComboBox.SelectedIndex
                                                                   //check whether current protocol is the new changes one
                                                                   && index != this.previousProtocolIndex)
                {
                    TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.String_SameProtocolName, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    this.selectedProtocolComboBoxChange = true;
                    this.selectedProtocolComboBox.Focus();
                    return false;
                }

                index++;
            }

            return true;
        }

        private void ProtocolSetupDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void selectedProtocolComboBox_TextUpdate(object sender, EventArgs e)
        {
            // Typing a name that differs from the stored one marks the dialog dirty; typing the
            // old name back does not clear the flag.
            if (this.selectedProtocolComboBox.Text.Trim() != this.currentProtocol.Name.Trim())
            {
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// Creates the controls, applies their layout and texts from the form's resources and
        /// connects each event handler; UpdateResources later replaces several of these captions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolSetupDialog));
            this.importButton = new Button();
            this.groupBoxAvailableTests = new GroupBox();
            this.testSelectionListView = new ListView();
            this.columnHeader2 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.selectedListView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.labelSelectedProtocol = new Label();
            this.removeTestButton = new Button();
            this.groupBoxSelectedTests = new GroupBox();
            this.printWizardButton = new Button();
            this.downButton = new Button();
            this.upButton = new Button();
            this.settingsButton = new Button();
            this.groupBoxProtocols = new GroupBox();
            this.deleteButton = new Button();
            this.addButton = new Button();
            this.selectedProtocolComboBox = new ComboBox();
            this.exportButton = new Button();
            this.newButton = new Button();
            this.buttonApply = new Button();
            this.exportFileDialog = new SaveFileDialog();
            this.colorDialog1 = new ColorDialog();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.ImportFileDialog = new OpenFileDialog();
            this.toolTip1 = new ToolTip();
            this.groupBoxAvailableTests.SuspendLayout();
            this.groupBoxSelectedTests.SuspendLayout();
            this.groupBoxProtocols.SuspendLayout();
            this.SuspendLayout();
            // 
            // importButton
            // 
            this.importButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.Click += new EventHandler(this.importButton_Click);
            // 
            // groupBoxAvailableTests
            // 
            this.groupBoxAvailableTests.CaptionFormat = Wrap.Normal;
            this.groupBoxAvailableTests.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBoxAvailableTests.Controls.Add(this.testSelectionListView);
            resources.ApplyResources(this.groupBoxAvailableTests, "groupBoxAvailableTests");
            this.groupBoxAvailableTests.ForeColor = System.Drawing.Color.White;
            this.groupBoxAvailableTests.MakeRoomForImage = false;
            this.groupBoxAvailableTests.Name = "groupBoxAvailableTests";
            this.groupBoxAvailableTests.TabStop = false;
            // 
            // testSelectionListView
            // 
            resources.ApplyResources(this.testSelectionListView, "testSelectionListView");
            this.testSelectionListView.AllowDrop = true;
            this.testSelectionListView.AutoArrange = false;
            this.testSelectionListView.Columns.AddRange(new ColumnHeader[1]
            {
                this.columnHeader2
            });
            this.testSelectionListView.Cursor = Cursors.Default;
            this.testSelectionListView.FullRowSelect = true;
            this.testSelectionListView.HideSelection = false;
            this.testSelectionListView.LargeImageList = this.imageList1;
            this.testSelectionListView.MultiSelect = false;
            this.testSelectionListView.Name = "testSelectionListView";
            this.testSelectionListView.Scrollable = false;
            this.testSelectionListView.ShowGroups = false;
            this.testSelectionListView.ShowItemToolTips = true;
            this.testSelectionListView.SmallImageList = this.imageList1;
            this.testSelectionListView.TileSize = new System.Drawing.Size(250, 22);
            this.testSelectionListView.UseCompatibleStateImageBehavior = false;
            this.testSelectionListView.SelectedIndexChanged += new EventHandler(this.testSelectionListView_SelectedIndexChanged);
            this.testSelectionListView.DoubleClick += new EventHandler(this.testSelectionListView_DoubleClick);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // selectedListView
            // 
            resources.ApplyResources(this.selectedListView, "selectedListView");
            this.selectedListView.AllowDrop = true;
            this.selectedListView.AutoArrange = false;
            this.selectedListView.CheckBoxes = true;
            this.selectedListView.Columns.AddRange(new ColumnHeader[1]
            {
                this.columnHeader1
            });
            this.selectedListView.DoubleClickDoesCheck = false;
            this.selectedListView.FullRowSelect = true;
            this.selectedListView.HideSelection = false;
            this.selectedListView.LargeImageList = this.imageList1;
            this.selectedListView.MultiSelect = false;
            this.selectedListView.Name = "selectedListView";
            this.selectedListView.ShowGroups = false;
            this.selectedListView.ShowItemToolTips = true;
            this.selectedListView.SmallImageList = this.imageList1;
            this.selectedListView.TileSize = new System.Drawing.Size(250, 22);
            this.toolTip1.SetToolTip(this.selectedListView, resources.GetString("selectedListView.ToolTip"));
            this.selectedListView.UseCompatibleStateImageBehavior = false;
            this.selectedListView.SelectedIndexChanged += new EventHandler(this.selectedListView_SelectedIndexChanged);
            this.selectedListView.DoubleClick += new EventHandler(this.selectedListView_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // labelSelectedProtocol
            // 
            this.labelSelectedProtocol.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSelectedProtocol.BorderWidth = 1;
            resources.ApplyResources(this.labelSelectedProtocol, "labelSelectedProtocol");
            this.labelSelectedProtocol.Name = "labelSelectedProtocol";
            this.labelSelectedProtocol.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSelectedProtocol.SubIndicatorItem01 = true;
            this.labelSelectedProtocol.SubText = "";
            this.labelSelectedProtocol.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // removeTestButton
            // 
            resources.ApplyResources(this.removeTestButton, "removeTestButton");
            this.removeTestButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.removeTestButton.Name = "removeTestButton";
            this.removeTestButton.Click += new EventHandler(this.removeTestButton_Click);
            // 
            // groupBoxSelectedTests
            // 
            this.groupBoxSelectedTests.CaptionFormat = Wrap.Normal;
            this.groupBoxSelectedTests.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBoxSelectedTests.Controls.Add(this.printWizardButton);
            this.groupBoxSelectedTests.Controls.Add(this.downButton);
            this.groupBoxSelectedTests.Controls.Add(this.upButton);
            this.groupBoxSelectedTests.Controls.Add(this.selectedListView);
            this.groupBoxSelectedTests.Controls.Add(this.removeTestButton);
            this.groupBoxSelectedTests.Controls.Add(this.settingsButton);
            resources.ApplyResources(this.groupBoxSelectedTests, "groupBoxSelectedTests");
            this.groupBoxSelectedTests.ForeColor = System.Drawing.Color.White;
            this.groupBoxSelectedTests.MakeRoomForImage = false;
            this.groupBoxSelectedTests.Name = "groupBoxSelectedTests";
            this.groupBoxSelectedTests.TabStop = false;
            // 
            // printWizardButton
            // 
            resources.ApplyResources(this.printWizardButton, "printWizardButton");
            this.printWizardButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.printWizardButton.Name = "printWizardButton";
            this.printWizardButton.Click += new EventHandler(this.printWizButton_Click);
            // 
            // downButton
            // 
            resources.ApplyResources(this.downButton, "downButton");
            this.downButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.downButton.Name = "downButton";
            this.downButton.Click += new EventHandler(this.downButton_Click);
            // 
            // upButton
            // 
            resources.ApplyResources(this.upButton, "upButton");
            this.upButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.upButton.Name = "upButton";
            this.upButton.Click += new EventHandler(this.upButton_Click);
            // 
            // settingsButton
            // 
            resources.ApplyResources(this.settingsButton, "settingsButton");
            this.settingsButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Click += new EventHandler(this.settingsButton_Click);
            // 
            // groupBoxProtocols
            // 
            this.groupBoxProtocols.CaptionFormat = Wrap.Normal;
            this.groupBoxProtocols.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBoxProtocols.Controls.Add(this.deleteButton);
            this.groupBoxProtocols.Controls.Add(this.addButton);
            this.groupBoxProtocols.Controls.Add(this.labelSelectedProtocol);
            this.groupBoxProtocols.Controls.Add(this.groupBoxSelectedTests);
            this.groupBoxProtocols.Controls.Add(this.importButton);
            this.groupBoxProtocols.Controls.Add(this.groupBoxAvailableTests);
            this.groupBoxProtocols.Controls.Add(this.selectedProtocolComboBox);
            this.groupBoxProtocols.Controls.Add(this.exportButton);
            this.groupBoxProtocols.Controls.Add(this.newButton);
            resources.ApplyResources(this.groupBoxProtocols, "groupBoxProtocols");
            this.groupBoxProtocols.MakeRoomForImage = false;
            this.groupBoxProtocols.Name = "groupBoxProtocols";
            this.groupBoxProtocols.TabStop = false;
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.addButton.Name = "addButton";
            this.addButton.Click += new EventHandler(this.addButton_Click);
            // 
            // selectedProtocolComboBox
            // 
            this.selectedProtocolComboBox.AllowDrop = true;
            this.selectedProtocolComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.selectedProtocolComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.selectedProtocolComboBox, "selectedProtocolComboBox");
            this.selectedProtocolComboBox.Name = "selectedProtocolComboBox";
            this.selectedProtocolComboBox.SelectedIndexChanged += new EventHandler(this.selectedProtocolComboBox_SelectedIndexChanged);
            this.selectedProtocolComboBox.TextUpdate += new EventHandler(this.selectedProtocolComboBox_TextUpdate);
            // 
            // exportButton
            // 
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.exportButton.Name = "exportButton";
            this.exportButton.Click += new EventHandler(this.exportButton_Click);
            // 
            // newButton
            // 
            this.newButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.Name = "newButton";
            this.newButton.Click += new EventHandler(this.newButton_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // ImportFileDialog
            // 
            this.ImportFileDialog.FileName = "openFileDialog1";
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // ProtocolSetupDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBoxProtocols);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProtocolSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.ProtocolSetupDialog_FormClosing);
            this.Load += new EventHandler(this.ProtocolSetupDialog_Load);
            this.groupBoxAvailableTests.ResumeLayout(false);
            this.groupBoxSelectedTests.ResumeLayout(false);
            this.groupBoxProtocols.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
