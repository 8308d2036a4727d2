/*
 * Lets the user pick, create, copy, rename, delete, import and export test protocols, and edit
 * each protocol's ordered list of Distortion and DPGram tests. The combo box is filled from the
 * collection's GetVisibleProtocolsListClone, and edits go into SelectedProtocol and the combo
 * items. Only Apply or OK push them back into the shared ProtocolSettingsCollection through
 * UpdateGlocalProtocolList and then call Save. The isDirty and deletedProtocol flags track unsaved
 * work, and actions that switch protocols first call CheckforChangesPromptAndReload so the user
 * can keep or discard it. The flags initializing, selectedProtocolChanging and
 * disregardListViewCheck keep list refills from counting as user edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.UI;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPCommon.Properties;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using MessageBox = ZALNERO.Common.UI.MessageBox;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    public class ProtocolSetupDialog : GradientForm
    {
        /// <summary>
        /// The shared collection the dialog edits; UpdateGlocalProtocolList adds and removes
        /// entries in it, and Apply and OK persist it with Save.
        /// </summary>
        private readonly ProtocolSettingsCollection protocolSettingsCollection;
        private readonly ISuiteLogic suiteLogic;
        /// <summary>
        /// Marker placed between the protocol XML and the print template in exported files;
        /// importButton_Click splits on it to get both parts back.
        /// </summary>
        private const string separator = "<!--SEPARATOR-->";

        public ProtocolSettings SelectedProtocol { get; private set; }

        /// <summary>
        /// Set once a button handler has finished deciding how the dialog ends, so FormClosing does
        /// not run the cancel prompt a second time.
        /// </summary>
        private bool closebuttonpressed;
        /// <summary>
        /// Set when a protocol is removed from the combo box but not yet saved; Apply, OK and
        /// Cancel treat it like unsaved changes even though isDirty is cleared on delete.
        /// </summary>
        private bool deletedProtocol;
        /// <summary>
        /// Suppresses SelectedListView_ItemChecked while removeProtocolButton_Click rebuilds the
        /// test list, so refilled checkboxes do not overwrite AutoRun or mark the dialog dirty.
        /// </summary>
        private bool disregardListViewCheck;
        /// <summary>
        /// True from construction until the end of the Load handler; while set, checkbox events
        /// raised by filling the list do not mark the dialog dirty.
        /// </summary>
        private bool initializing;

        private bool isDirty;
        /// <summary>
        /// Indicating if the settings are dirty (Have new unsaved changes)
        /// this is used in order to check whether the data should be saved on exit or not
        /// </summary>
        private bool IsDirty
        {
            // Reads the backing field; code that assigns isDirty directly skips the button updates
            // done by the setter.
            get { return isDirty; }
            set
            {
                isDirty = value;
                // Apply and OK are enabled exactly when there is something to save, so clearing
                // the flag through this property also greys them out.
                buttonApply.Enabled = value;
                buttonOk.Enabled = value;
            }
        }

        /// <summary>
        /// Temporal prop if the current instrument has pressor
        /// </summary>
        public bool HasPressure { get; set; }

        /// <summary>
        /// True while SelectionChangeCommitted repopulates the test list for a newly chosen
        /// protocol, so the resulting ItemChecked events are not counted as edits.
        /// </summary>
        private bool selectedProtocolChanging;
        /// <summary>
        /// Set when ValidateCurrentProtocol has just shown a message and moved focus; the next call
        /// consumes it and fails quietly instead of showing the message again.
        /// </summary>
        private bool validating;

        /// <summary>
        /// imprl print wizard instance
        /// </summary>
        IPrintWizard PrintWizard;

        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.Button importButton;
        private ZALNERO.Common.UI.GroupBox groupBoxAvailableTests;
        private ZALNERO.Common.UI.ListView testSelectionListView;
        private ColumnHeader columnHeader2;
        private ImageList imageList1;
        private ZALNERO.Common.UI.ListView selectedListView;
        private ColumnHeader columnHeader1;
        private ZALNERO.Common.UI.Label labelSelectedProtocol;
        private ZALNERO.Common.UI.Button removeTestButton;
        private ZALNERO.Common.UI.Button addButton;
        private ZALNERO.Common.UI.GroupBox groupBoxSelectedTests;
        private ZALNERO.Common.UI.Button printWizardButton;
        private ZALNERO.Common.UI.Button downButton;
        private ZALNERO.Common.UI.Button upButton;
        private ZALNERO.Common.UI.Button settingsButton;
        private ZALNERO.Common.UI.GroupBox groupBoxProtocols;
        public ZALNERO.Common.UI.ComboBox selectedProtocolComboBox;
        private ZALNERO.Common.UI.Button exportButton;
        private ZALNERO.Common.UI.Button newButton;
        private ZALNERO.Common.UI.Button deleteButton;
        private ZALNERO.Common.UI.Button buttonApply;
        private SaveFileDialog exportFileDialog;
        private ColorDialog colorDialog1;
        private ZALNERO.Common.UI.Button buttonOk;
        private ZALNERO.Common.UI.Button buttonCancel;
        private OpenFileDialog ImportFileDialog;
        private ZALNERO.Common.UI.CheckBox checkBoxReadonly;
        private ZALNERO.Common.UI.ToolTip toolTip1;


        /// <summary>
        /// shows the protocol setup dialog
        /// </summary>
        /// <param name="protocolSettingsCollection"></param>
        /// <param name="suiteLogic"></param>
        public ProtocolSetupDialog(ProtocolSettingsCollection protocolSettingsCollection, ISuiteLogic suiteLogic)
        {
            // Both collaborators are stored before InitializeComponent; nothing reads them until
            // the Load handler and the button handlers run.
            this.protocolSettingsCollection = protocolSettingsCollection;
            this.suiteLogic = suiteLogic;
            initializing = true;
            validating = false;

            // Controls must exist before UpdateResources and the property assignments below touch
            // them.
            InitializeComponent();

            UpdateResources();

            // The print wizard may be null; export, import and the print wizard button each check
            // for null before using it.
            PrintWizard = Tools.GetPrintWizard(suiteLogic, "");
            // Limits typed protocol names to the suite-wide length.
            selectedProtocolComboBox.MaxLength = SuiteConstants.ProtocolNameLength;

            // The resource manager is set before FillInTestTypes so the EnumWrapper display text
            // used for the available-test entries comes from these resources.
            EnumWrapper<TestType>.SetResourceManager(Resources.ResourceManager);
            // Test Selection
            FillInTestTypes();
        }

        private void UpdateResources()
        {
            // Replaces the captions set by the layout resources with strings from the suite
            // resources, so every caption comes from one place.
            Text = SuiteResources.ProtocolSetupDialogHeader;

            // groupBoxProtocols
            groupBoxProtocols.Text = SuiteResources.GroupBoxHeaderProtocols;
            labelSelectedProtocol.Text = SuiteResources.LabelSelectedProtocolColon;

            printWizardButton.Text = SuiteResources.ButtonPrintWizard;

            deleteButton.Text = SuiteResources.ButtonDelete;
            importButton.Text = SuiteResources.ButtonImport;
            newButton.Text = SuiteResources.ButtonNew;
            exportButton.Text = SuiteResources.ButtonExport;
            checkBoxReadonly.Text = SuiteResources.CheckBoxReadOnly;

            // Test Selection
            groupBoxAvailableTests.Text = SuiteResources.GroupBoxHeaderAvailableTests;
            addButton.Text = SuiteResources.ButtonAdd;

            // Selected Tests
            groupBoxSelectedTests.Text = SuiteResources.GroupBoxHeaderSelectedTests;
            settingsButton.Text = SuiteResources.ButtonSettings;
            removeTestButton.Text = SuiteResources.ButtonRemove;


            // Buttons
            buttonOk.Text = SuiteResources.OkButton;
            buttonCancel.Text = SuiteResources.CancelButton;
            buttonApply.Text = SuiteResources.ApplyButton;
        }

        /// <summary>
        /// Combo index of the protocol shown before the current selection change;
        /// SelectionChangeCommitted uses it to ignore re-selecting the same entry and to roll back
        /// when the user cancels a discard prompt.
        /// </summary>
        private int previousProtocolIndex = -1;

        private void ProtocolSetupDialog_Load(object sender, EventArgs e)
        {
            // Set again here because ReloadProtocols and UpdateLayout fill the test list, and
            // those checkbox changes must not count as edits.
            initializing = true;

            ReloadProtocols();

            // A read-only protocol gets a DropDownList combo box so its name cannot be typed over;
            // other protocols keep an editable DropDown.
            if (SelectedProtocol?.ReadOnly == true)
            {
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }

            // Subscribe to event on first load
            selectedListView.ItemChecked += SelectedListView_ItemChecked;

            selectedProtocolChanging = false;
            UpdateLayout();
            // Records the starting selection so SelectionChangeCommitted can tell a real change
            // from re-picking the same protocol.
            previousProtocolIndex = selectedProtocolComboBox.SelectedIndex;

            initializing = false;
        }

        private void ProtocolSetupDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by the title bar or Alt+F4 goes through the same discard prompt as the
            // Cancel button; null arguments get past the mouse-button guard in buttonCancel_Click.
            if (!closebuttonpressed)
            {
                buttonCancel_Click(null, null);
            }
        }

        /// <summary>
        /// Returns false only when there are unsaved changes and the user refuses to discard them.
        /// On OK it reloads the combo box from the collection, which drops all edits, and reselects
        /// the protocol with the same Guid if it still exists. With no unsaved changes it returns
        /// true and changes nothing.
        /// </summary>
        private bool CheckforChangesPromptAndReload()
        {
            if (isDirty)
            {
                var result = MessageBox.Show(this, Resources.String_DiscardUnsavedSettings, DPStatic.MessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                else
                {
                    // discard changes
                    var id = SelectedProtocol.Guid;
                    // Clearing SelectedProtocol first lets ReloadProtocols pick its selection from
                    // the collection instead of from the edited object.
                    SelectedProtocol = null;
                    ReloadProtocols();
                    // current selected one from the config file might be different than the one that was selected
                    // before the dialog was opened.
                    var newSelectedIndex = -1;
                    // Finds the previously selected protocol by Guid, because the reloaded items
                    // are new objects and the index may differ.
                    for (var i = 0; i < this.selectedProtocolComboBox.Items.Count; i++)
                    {
                        var ps = (ProtocolSettings)this.selectedProtocolComboBox.Items[i];
                        if (ps.Guid == id)
                        {
                            newSelectedIndex = i;
                            break;
                        }
                    }
                    if (newSelectedIndex > -1)
                    {
                        this.selectedProtocolComboBox.SelectedIndex = newSelectedIndex;
                        SelectedProtocol = (ProtocolSettings)this.selectedProtocolComboBox.SelectedItem;
                        previousProtocolIndex = newSelectedIndex;
                    }
                    // The field is written directly, so Apply and OK keep their enabled state, and
                    // a pending deletion is forgotten along with the other edits.
                    isDirty = false;
                    this.deletedProtocol = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies all data from protocoleditrow list to global protocol editor list
        /// </summary>
        private void UpdateGlocalProtocolList()
        {
            // Three passes: add combo items the collection lacks, remove collection entries no
            // longer in the combo box, then put SelectedProtocol in the slot with the same Guid.
            // Membership in the first two passes is decided by ContainsProtocol. For example,
            // after deleting protocol B and creating C, pass one adds C and clears its IsNew, and
            // pass two removes B.
            ProtocolSettingsCollection src = this.protocolSettingsCollection;
            List<ProtocolSettings> srcList = src.GetVisibleProtocolsListClone();
            List<ProtocolSettings> destList = new List<ProtocolSettings>();
            foreach (ProtocolSettings dataRow in this.selectedProtocolComboBox.Items)
            {
                destList.Add(dataRow);
                if (!src.ContainsProtocol(srcList, dataRow))
                {
                    dataRow.IsNew = false;
                    src.Protocols.Add(dataRow);
                }
            }

            // Runs over the list taken before the additions, so protocols just added in the first
            // loop are not checked here.
            foreach (ProtocolSettings row in srcList)
            {
                if (!src.ContainsProtocol(destList, row))
                {
                    src.Protocols.Remove(row);
                }
            }

            // Update selectedprotocol to current protocol
            SelectedProtocol.IsNew = false;
            // Replaces the stored entry with the edited SelectedProtocol object; the loop stops at
            // the first matching Guid.
            for (int i = 0; i < src.Protocols.Count; i++)
            {
                if (src.Protocols[i].Guid == SelectedProtocol.Guid)
                {
                    src.Protocols[i] = SelectedProtocol;
                    return;
                }
            }
        }

        private void selectedProtocolComboBox_TextUpdate(object sender, EventArgs e)
        {
            // Compares trimmed text with the stored name, so typing only spaces around the name
            // does not mark the protocol dirty.
            if (SelectedProtocol.Name.Trim() != selectedProtocolComboBox.Text.Trim())
            {
                IsDirty = true;
            }
        }

        private void testSelectionListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tests can be added only to protocols that are neither read-only nor factory
            // protocols.
            bool enable = !SelectedProtocol.ReadOnly && !SelectedProtocol.FactoryProtocol;
            addButton.Enabled = (testSelectionListView.SelectedItems.Count > 0) && enable;
        }

        private void selectedListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisplayLogic();
        }

        //Done only ones
        private void SelectedListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if(disregardListViewCheck) { return; }

            // Computed before AutoRun is overwritten, so it is true only when the checkbox differs
            // from the stored setting.
            bool autoRunChanged = !(((TestSettings)e.Item.Tag).CommonSettings.AutoRun == e.Item.Checked);
            ((TestSettings)e.Item.Tag).CommonSettings.AutoRun = e.Item.Checked;

            // Image 1 in imageList1 is the checked picture and image 0 the unchecked one, matching
            // the keys set in InitializeComponent.
            e.Item.ImageIndex = e.Item.Checked ? 1 : 0;
            // Only a user toggle counts: fills during load, protocol switches, and checkbox states
            // already matching AutoRun leave the dirty flag alone.
            if (!initializing && autoRunChanged && !selectedProtocolChanging)
            {
                IsDirty = true;
            }
        }

        /// <summary>
        /// Checks if protocol name exists ever entered
        /// </summary>
        /// <returns>true if the protocol name doesnot exist; false otherwise</returns>
        private bool ValidateCurrentProtocol()
        {
            // Pairs with the validating flag: after a failure has shown its message, the next call
            // only clears the flag, refocuses the combo box and reports failure.
            if (validating)
            {
                validating = false;
                selectedProtocolComboBox.Focus();
                return false;
            }

            if (SelectedProtocol == null)
            {
                return false;
            }

            // An empty or whitespace-only name is rejected before any uniqueness check.
            if (selectedProtocolComboBox.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, Resources.EmptyText, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                validating = true;
                selectedProtocolComboBox.Focus();
                return false;
            }
            // The duplicate-name check is skipped for new protocols, whose names
            // ValidateSelectedProtocol checks instead, and while a deletion is pending.
            if (protocolSettingsCollection.CheckProtocolNameExist(selectedProtocolComboBox.Text.Trim(), SelectedProtocol.Guid) && !SelectedProtocol.IsNew && !deletedProtocol)
            {
                MessageBox.Show(this, Resources.NameExists, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                selectedProtocolComboBox.Text = SelectedProtocol.Name;
                validating = true;
                selectedProtocolComboBox.Focus();
                return false;
            }
            else
            {
                // A rename needs confirmation; an existing protocol with an empty stored name
                // takes the typed name without asking.
                if (selectedProtocolComboBox.Text.Trim() != SelectedProtocol.Name && SelectedProtocol.Name.Length > 0)
                {
                    //ask confirm if changing name
                    if (SelectedProtocol.FactoryProtocol)
                    {
                        MessageBox.Show(this, Resources.String_FactoryProtocolName, DPStatic.MessageCaption, MessageBoxButtons.OK);
                        selectedProtocolComboBox.Text = SelectedProtocol.Name;
                        return false;
                    }

                    // Declining the rename puts the old name back and fails, so Apply and OK stop
                    // without saving.
                    if (MessageBox.Show(this, String.Format(Resources.ChangeProtocolName, SelectedProtocol.Name, selectedProtocolComboBox.Text.Trim()),
                        DPStatic.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        selectedProtocolComboBox.Text = SelectedProtocol.Name;
                        return false;
                    }
                }
                // The trimmed name becomes the protocol's name, and the combo text is rewritten so
                // it shows the same trimmed value.
                SelectedProtocol.Name = selectedProtocolComboBox.Text.Trim(); //update new name
                selectedProtocolComboBox.Text = SelectedProtocol.Name;
                return true;
            }
        }

        private void checkBoxReadonly_CheckedChanged(object sender, EventArgs e)
        {
            // Writes straight into the protocol without setting IsDirty; DisplayLogic then enables
            // or disables the edit buttons for the new state.
            SelectedProtocol.ReadOnly = checkBoxReadonly.Checked;
            DisplayLogic();
        }

        private void ProtocolSetupDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is enabled on the form, so Alt+Home is seen here whichever control has
            // focus; it only shows or hides the read-only checkbox.
            if (e.Alt && e.KeyCode == Keys.Home)
            {
                checkBoxReadonly.Visible = !checkBoxReadonly.Visible;
            }
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            // Only left clicks act; keyboard clicks and calls from other handlers pass plain
            // EventArgs or null and get through.
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }

            if (SelectedProtocol == null)
            {
                return; //No protocol selected
            }
            // The test to reselect and the start index for the settings dialog; with no single
            // selection the dialog opens at index 0.
            TestSettings remember = null;
            int index = 0;
            if (selectedListView.SelectedItems.Count == 1)
            {
                remember = ((TestSettings)selectedListView.SelectedItems[0].Tag);
                index = selectedListView.SelectedIndices[0];
            }
            // The settings dialog edits a clone, so Cancel leaves SelectedProtocol as it was; only
            // an OK result swaps the clone in.
            var protocol = (ProtocolSettings)SelectedProtocol.Clone();
            using (var settingsDialog = new SettingsDialog(protocol, index, protocol.ReadOnly, HasPressure))
            {
                if (settingsDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                SelectedProtocol = protocol;
                // OR keeps the dialog dirty if it already was, even when the settings dialog
                // reports no change.
                IsDirty |= settingsDialog.IsDirty;
                AddTestsToList();
                // Rebuilding the list resets selection to the first test, so the previously
                // selected test is reselected; SetSelectedTest matches by reference.
                SetSelectedTest(remember);
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }

            if (testSelectionListView.SelectedItems.Count == 0 || SelectedProtocol == null)
            {
                return;
            }

            // Each selected entry appends one new test of its type; CreateTestName keeps the new
            // name from repeating an existing test name.
            foreach (ListViewItem item in testSelectionListView.SelectedItems)
            {
                if ((int)item.Tag == 2)
                {
                    EnumWrapper<TestType> type = new EnumWrapper<TestType>(TestType.Distortion);
                    SelectedProtocol.Tests.Add(new TestSettings(TestType.Distortion) { TestName = CreateTestName(type.ToString()) });
                }
                else if ((int)item.Tag == 1)
                {
                    EnumWrapper<TestType> type = new EnumWrapper<TestType>(TestType.DPGram);
                    SelectedProtocol.Tests.Add(new TestSettings(TestType.DPGram) { TestName = CreateTestName(type.ToString()) });
                }
            }
            AddTestsToList();
            IsDirty = true;
            this.DisplayLogic();
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            // Unsaved edits must be kept or discarded before a new protocol is created; cancelling
            // the prompt aborts.
            if (!CheckforChangesPromptAndReload())
            {
                return;
            }
            // The protocol being left must pass the test checks; with no current protocol this
            // passes.
            if (!ValidateSelectedProtocol(false))
            {
                return;
            }
            // A new or copied protocol is never read-only, so its name must be editable.
            selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            if (SelectedProtocol != null
                && MessageBox.Show(Resources.String_CopyProtocol, DPStatic.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Copy selected
                ProtocolSettings copiedProt = (ProtocolSettings)SelectedProtocol.Clone();
                // The copy gets a fresh Guid and loses the factory, temporary, read-only and
                // region markings, so it becomes an ordinary user protocol that can be edited and
                // deleted. Its name gets the copy suffix from the resources.
                copiedProt.Guid = Guid.NewGuid();
                copiedProt.FactoryProtocol = false;
                copiedProt.Temporary = false;
                copiedProt.ReadOnly = false;
                copiedProt.Region = RegionCode.NotAvailable;
                copiedProt.Name += Resources.String_Copy;
                copiedProt.IsNew = true;
                AddProtocol(copiedProt);
            }
            else // Add new protocol
            {
                // A blank new protocol starts with an empty name, which ValidateSelectedProtocol
                // rejects until the user types one.
                ProtocolSettings newProt = new ProtocolSettings
                {
                    IsNew = true,
                    FactoryProtocol = false,
                    Name = "",
                };
                AddProtocol(newProt);
            }
            selectedProtocolComboBox.Focus();
            IsDirty = true;
            UpdateLayout();
            // Without this, the next SelectionChangeCommitted would compare against the protocol
            // selected before the new one was added.
            previousProtocolIndex = selectedProtocolComboBox.SelectedIndex;
        }

        private void AddProtocol(ProtocolSettings newProtocol)
        {
            // The protocol is appended to the combo box only; it reaches the shared collection on
            // Apply or OK through UpdateGlocalProtocolList.
            SelectedProtocol = newProtocol;
            selectedProtocolComboBox.Items.Add(SelectedProtocol);                        
            selectedProtocolComboBox.SelectedItem = SelectedProtocol;            
        }

        private void removeProtocolButton_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }

            if (SelectedProtocol == null)
            {
                return; //No protocol selected
            }
            if (SelectedProtocol.FactoryProtocol)
            {
                return; //Factory protocol cannot be altered
            }

            // Matches by Guid rather than by reference; the loop breaks right after Remove, so the
            // item collection is not enumerated after it changes.
            foreach (ProtocolSettings ps in selectedProtocolComboBox.Items)
            {
                if (ps.Guid == SelectedProtocol.Guid)
                {
                    selectedProtocolComboBox.Items.Remove(ps);
                    break;
                }
            }

            // Clearing the selection lets UpdateLayout's SetSelectedProtocol choose the first
            // remaining item, or none if the list is empty.
            SelectedProtocol = null;
            disregardListViewCheck = true;
            UpdateLayout();

            // The field is cleared without the property so Apply and OK can be enabled by hand;
            // deletedProtocol then makes them save the removal.
            isDirty = false;
            buttonApply.Enabled = true;
            buttonOk.Enabled = true;
            this.deletedProtocol = true;
            disregardListViewCheck = false;
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }
            // The default file name is the combo text with characters not allowed in file names
            // removed.
            var filename = Tools.RemoveInvalidFileNameChars(selectedProtocolComboBox.Text);
            // The read-only flag may be switched on just for the export; the finally block
            // restores it so the in-memory protocol is unchanged. Temporary is cleared and stays
            // cleared.
            bool wasReadOnly = SelectedProtocol.ReadOnly;
            try
            {
                // Export protocol as read only.
                if (MessageBox.Show(
                        this, Resources.ReadOnlyFile, DPStatic.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1)
                    == DialogResult.Yes)
                {
                    SelectedProtocol.ReadOnly = true;
                }
                SelectedProtocol.Temporary = false;

                var saveFileDialog = new SaveFileDialog
                {
                    Title = SuiteResources.ExportProtocolDialogHeader,
                    OverwritePrompt = true,
                    Filter = $@"{Resources.DpFiles} (*.dp)|*.dp",
                    AddExtension = true,
                    FileName = filename,
                    ValidateNames = true,
                    Tag = "ExportProtocolDialog"
                };

                if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                {
                    // allow the user to cancel if he changed his mind
                    return;
                }

                // File content is the protocol XML, optionally followed by the separator and the
                // print template text, when a wizard exists and a template ID is set.
                var sb = new StringBuilder();
                sb.Append(SelectedProtocol.GetXml());
                if (PrintWizard != null && SelectedProtocol.PrintTemplateID.Length > 0)
                {
                    sb.Append(separator);
                    sb.Append(this.PrintWizard.GetTemplate(SelectedProtocol.PrintTemplateID));
                }

                Compress(sb.ToString(), saveFileDialog.FileName);
            }
            catch
            {
                // Any failure in the prompt, the dialog, building the content or writing the file
                // ends here, with the sanitized file name added to the message.
                MessageBox.Show(this, Resources.ErrorSavingFile + filename,
                    DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                SelectedProtocol.ReadOnly = wasReadOnly;
            }
        }

        private void importButton_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }
            // Importing selects the new protocol, so pending edits must be resolved first.
            if (!CheckforChangesPromptAndReload())
            {
                return; // User canceled dialog
            }
            var openFileDialog = new OpenFileDialog
            {
                Title = SuiteResources.ImportProtocolDialogHeader,
                FileName = "*.dp",
                Filter = $@"{Resources.DpFiles} (*.dp)|*.dp",
                Multiselect = false,
                CheckFileExists = true,
                FilterIndex = 1,
                RestoreDirectory = true,
                Tag = "ImportProtocolDialog"
            };

            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                // allow the user to cancel if he changed his mind
                return;
            }

            if (!File.Exists(openFileDialog.FileName))
            {
                MessageBox.Show(this, Resources.Information, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ProtocolSettings ps;
            string template;
            try
            {
                var decomp = Decompress(openFileDialog.FileName);
                // Only the first two pieces are used: piece 0 must be protocol XML, piece 1 is an
                // optional print template, and a file without the separator yields an empty
                // template.
                var parts = Regex.Split(decomp, separator);
                template = parts.Length > 1 ? parts[1] : "";
                // A null result from the loader ends the import quietly, with no message.
                ps = Serializer<ProtocolSettings>.LoadFromString(parts[0]);
                if (ps == null)
                {
                    return;
                }
                // Settings loaded from older files are brought up to date before use.
                ps.CompatibilityUpdateSettings();
                ps.IsNew = true; // Showed up as new since it is a new and unsaved protocol
                // A fresh Guid stops the imported protocol from being matched with one already in
                // the collection during UpdateGlocalProtocolList.
                ps.Guid = Guid.NewGuid(); // new id
            }
            catch
            {
                MessageBox.Show(this, Resources.ErrorImportingFile, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // A read-only protocol is refused if any listed protocol has the same trimmed name;
            // the comparison is case-sensitive, so names that differ only in case pass.
            if (ps.ReadOnly)
            {
                if (ProtocolExists(ps))
                {
                    MessageBox.Show(string.Format(Resources.String_ImportreadOnly, ps.Name), DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            // Factory protocols cannot be imported.
            if (ps.FactoryProtocol)
            {
                MessageBox.Show(this, Resources.ProtocolIsFactory, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            AddProtocol(ps);
            // The template is handed to the print wizard at once, while the protocol itself is
            // stored only when the user applies or saves.
            if (PrintWizard != null && template.Length > 0)
            {
                this.PrintWizard.AddTemplate(template);
            }

            IsDirty = true;
            UpdateLayout();
        }

        private void upButton_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }

            // Nothing to do without a protocol or a selected test, or when the selected test is
            // already first.
            if (SelectedProtocol == null || selectedListView.SelectedItems.Count == 0 || selectedListView.SelectedIndices[0] <= 0)
            {
                return;
            }
            int index = selectedListView.SelectedIndices[0];
            ListViewItem item = selectedListView.SelectedItems[0];
            // Moving the item drops its selection, which is set again at the end.
            selectedListView.Items.RemoveAt(index);
            selectedListView.Items.Insert(index - 1, item);
            // update protocol structure according to gui presentation
            SelectedProtocol.Tests.Clear();
            foreach (ListViewItem lvi in selectedListView.Items)
            {
                SelectedProtocol.Tests.Add((TestSettings)lvi.Tag);
            }
            IsDirty = true;
            item.Selected = true;
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }

            // Stops when the selected test is already last; otherwise it mirrors upButton_Click
            // with the item moved one place down.
            if (SelectedProtocol == null || selectedListView.SelectedItems.Count == 0 || selectedListView.SelectedIndices[0] >= selectedListView.Items.Count - 1)
            {
                return;
            }
            int index = selectedListView.SelectedIndices[0];

            ListViewItem item = selectedListView.SelectedItems[0];
            selectedListView.Items.RemoveAt(index);
            selectedListView.Items.Insert(index + 1, item);
            // update protocol structure according to gui presentation
            SelectedProtocol.Tests.Clear();
            foreach (ListViewItem lvi in selectedListView.Items)
            {
                SelectedProtocol.Tests.Add((TestSettings)lvi.Tag);
            }
            IsDirty = true;
            item.Selected = true;
        }

        private void removeTestButton_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }

            if (SelectedProtocol == null || selectedListView.SelectedItems.Count == 0 || selectedListView.SelectedIndices[0] > selectedListView.Items.Count - 1)
            {
                return;
            }
            var index = selectedListView.SelectedIndices[0];
            // The test is removed from both the protocol and the list; DisplayLogic then disables
            // the buttons that need a selection or items.
            SelectedProtocol.Tests.Remove((TestSettings)selectedListView.SelectedItems[0].Tag);
            selectedListView.Items.RemoveAt(index);
            IsDirty = true;
            this.DisplayLogic();
        }

        private void printWizardButton_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }
            if (PrintWizard == null)
            {
                return;
            }
            // The wizard runs in simulate mode starting from the protocol's template ID; only when
            // it ends with a different ID is that ID stored and the dialog marked dirty.
            string template = SelectedProtocol.GeneralProtocolSettings.PrintTemplateID;
            PrintWizard.TemplateId = template;
            PrintWizard.Print(PrintMode.Simulate);
            if (template == PrintWizard.TemplateId)
            {
                return;
            }
            SelectedProtocol.GeneralProtocolSettings.PrintTemplateID = PrintWizard.TemplateId;
            IsDirty = true;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // FormClosing calls this with null arguments, which pass this guard.
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }
            // If any changes has been done
            if (IsDirty || deletedProtocol)
            {
                // A prompt appears only when something is unsaved; with no changes the dialog
                // closes with the Cancel result set on the button.
                switch (MessageBox.Show(this, Resources.AreYouSureCancel, DPStatic.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // Discard changes
                    case DialogResult.Yes:
                        DialogResult = DialogResult.Cancel; // Break out
                        IsDirty = false;
                        break;

                    // Dont discard changes
                    case DialogResult.No:
                        // The Cancel button's DialogResult is applied before this handler runs;
                        // resetting it to None keeps the dialog open.
                        DialogResult = DialogResult.None; // Continue in dialog
                        return;
                }
            }
            closebuttonpressed = true;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }

            // With nothing changed, OK just closes without validating or saving.
            if (!isDirty && !this.deletedProtocol)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }
            // Runs the test and name checks first, then the rename and duplicate checks, then
            // syncs the collection and saves; any failure stops before DialogResult is set, so the
            // dialog stays open.
            if (!ValidateSelectedProtocol(true))
            {
                return;
            }
            if (!ValidateCurrentProtocol())
            {
                closebuttonpressed = true;
                return;
            }

            UpdateGlocalProtocolList();
            // A failed save keeps the dialog open with no message of its own.
            if (!protocolSettingsCollection.Save())
            {
                return;
            }
            DialogResult = DialogResult.OK;

            isDirty = false;
            SelectedProtocol.IsNew = false;
            closebuttonpressed = true;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (e != null && typeof(MouseEventArgs) == e.GetType() && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; // Disable for middle and right click
            }

            // Same validation and save sequence as OK, but the dialog stays open and the
            // collection records the current protocol as the last active one.
            if (!isDirty && !this.deletedProtocol)
            {
                return;
            }
            if (!ValidateSelectedProtocol(true))
            {
                return;
            }
            if (!ValidateCurrentProtocol())
            {
                return;
            }
            protocolSettingsCollection.LastActiveProtocol = SelectedProtocol.Guid;

            UpdateGlocalProtocolList();
            // Reload protocols to ensure that all the protocols are correctly compared
            ReloadProtocols();
            if (!protocolSettingsCollection.Save())
            {
                // Save failure is reported here as a read-only file.
                MessageBox.Show(this, Resources.String_FileIsReadOnly, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            SelectedProtocol.IsNew = false;
            isDirty = false;
            this.deletedProtocol = false;
            DisplayLogic();

            // DisplayLogic does not touch Apply, so it is disabled here after the field reset.
            buttonApply.Enabled = false;
        }

        private void ReloadProtocols()
        {
            // Selection source: the collection's last selected settings when there are any,
            // otherwise SetSelectedProtocol, which keeps a non-null SelectedProtocol or else picks
            // the first combo item from the previous contents.
            List<ProtocolSettings> psList = protocolSettingsCollection.GetVisibleProtocolsListClone(); // Sorted order
            if (protocolSettingsCollection.GetLastSelectedSettings() == null)
            {
                SetSelectedProtocol();
            }
            else
            {
                // A clone is used, so edits in the dialog do not reach the collection's copy until
                // UpdateGlocalProtocolList runs.
                SelectedProtocol = (ProtocolSettings)protocolSettingsCollection.GetLastSelectedSettings().Clone();
            }

            if (psList.Count > 0)
            {
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
            selectedProtocolComboBox.Items.Clear();
            int i = 0;
            // Defaults to 0, so when SelectedProtocol's Guid is not in the list the first protocol
            // is shown.
            int selectionIndex = 0;
            foreach (ProtocolSettings ps in psList)
            {
                selectedProtocolComboBox.Items.Add(ps);
                if (SelectedProtocol != null && ps.Guid == SelectedProtocol.Guid)
                {
                    selectionIndex = i;
                }
                i++;
            }

            // With an empty list no index is set, leaving the combo box with no selection.
            if (psList.Count > 0)
            {
                selectedProtocolComboBox.SelectedIndex = selectionIndex;
            }
        }

        private bool ProtocolExists(ProtocolSettings ps)
        {
            var list = this.selectedProtocolComboBox.Items.Cast<ProtocolSettings>();

            // Name match after trimming, case-sensitive; used only to refuse importing a read-only
            // protocol whose name already exists.
            return list.Any(pci => pci.Name.Trim() == ps.Name.Trim());
        }

        private void testSelectionListView_DoubleClick(object sender, EventArgs e)
        {
            // A double click adds the entry only when the Add button is enabled, so read-only and
            // factory protocols stay unchanged.
            if (addButton.Enabled)
            {
                addButton_Click(sender, e);
            }
        }

        private void selectedListView_DoubleClick(object sender, EventArgs e)
        {
            // Plain EventArgs from the double click pass the left-button guard in
            // settingsButton_Click.
            settingsButton_Click(sender, e);
        }

        private void selectedProtocolComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Re-picking the protocol already shown does nothing.
            if (this.selectedProtocolComboBox.SelectedIndex == previousProtocolIndex)
                return;
            if (isDirty)
            {
                // The target index is saved because discarding changes reloads the combo box,
                // which resets its selection.
                int index = this.selectedProtocolComboBox.SelectedIndex;
                if (!this.CheckforChangesPromptAndReload())
                {
                    // On cancel the combo box goes back to the protocol that holds the unsaved
                    // edits.
                    this.selectedProtocolComboBox.SelectedIndex = previousProtocolIndex;
                    this.selectedProtocolComboBox.Focus();
                    return;
                }
                else
                {
                    this.selectedProtocolComboBox.SelectedIndex = index;
                }
            }
            selectedProtocolChanging = true;
            try
            {
                // The flag is set before the test list is refilled and cleared in finally, so no
                // path leaves ItemChecked events ignored.
                if (selectedProtocolComboBox.SelectedIndex == -1)
                {
                    return;
                }
                // SelectedProtocol is still the protocol being left here, so an invalid protocol
                // cannot be left, and the combo box snaps back to it.
                if (!ValidateSelectedProtocol(false))
                {
                    selectedProtocolComboBox.SelectedItem = SelectedProtocol;
                    return;
                }
                SelectedProtocol = (ProtocolSettings)selectedProtocolComboBox.SelectedItem;

                addButton.Enabled = !SelectedProtocol.FactoryProtocol;
                AddTestsToList();
                DisplayLogic();
            }
            finally
            {
                selectedProtocolChanging = false;
            }
            // Read-only protocols lock the combo box to list-only, so their name cannot be typed
            // over.
            previousProtocolIndex = selectedProtocolComboBox.SelectedIndex;
            if (SelectedProtocol.ReadOnly)
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            else
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
        }

        #region ------------------------------- Utility - methods --------------------------------
        /// <summary>
        /// A DPGram test needs at least one frequency and a Distortion (I/O) test at least one level;
        /// other test types never count as unconfigured.
        /// </summary>
        private bool HasUnconfiguredTests()
        {
            // Stops at the first unconfigured test; a null SelectedProtocol gives false.
            bool unconfigured = false;

            if (SelectedProtocol != null)
            {
                foreach (TestSettings ts in SelectedProtocol.Tests)
                {
                    if ((ts.CommonSettings.Frequencies.Count == 0 && ts.CommonSettings.TestType == TestType.DPGram)
                        || (ts.CommonSettings.Levels.Count == 0 && ts.CommonSettings.TestType == TestType.Distortion))
                    {
                        unconfigured = true;
                        break;
                    }
                }
            }

            return unconfigured;
        }

        /// <summary>
        /// Finds the first free numbered name, compared case-insensitively. With an existing
        /// "DPGram", try 1 matches "DPGram", try 2 checks "DPGram (2)" and finds nothing, so the
        /// result is "DPGram (2)"; with no clash the plain name is returned.
        /// </summary>
        private string CreateTestName(string suggestion)
        {
            int tryName = 1;
            bool tryAgain = true;
            while (tryAgain)
            {
                tryAgain = false;
                foreach (TestSettings ps in SelectedProtocol.Tests)
                {
                    if (ps.TestName.ToLower() == suggestion.ToLower() + (tryName > 1 ? " (" + tryName + ")" : ""))
                    {
                        tryAgain = true;
                        break;
                    }
                }
                tryName++;
            }
            // tryName is one past the last number tried, so tryName - 1 is the free number; number
            // 1 means no suffix.
            suggestion += tryName - 1 > 1 ? " (" + (tryName - 1) + ")" : "";
            return suggestion;
        }

        private void UpdateLayout()
        {
            // Order matters: a protocol must be chosen before its tests are listed, and
            // DisplayLogic reads the list's counts and selection.
            SetSelectedProtocol();
            AddTestsToList();
            DisplayLogic();
        }

        private void SetSelectedProtocol()
        {
            // Keeps an existing selection; only a null SelectedProtocol is replaced by the first
            // combo item.
            if (SelectedProtocol != null)
            {
                return;
            }
            if (selectedProtocolComboBox.Items.Count > 0)
            {
                selectedProtocolComboBox.SelectedIndex = 0;
                SelectedProtocol = (ProtocolSettings)selectedProtocolComboBox.SelectedItem;
            }
            else
            {
                selectedProtocolComboBox.SelectedIndex = -1;
            }
        }

        private void SetSelectedTest(TestSettings settings)
        {
            foreach (ListViewItem lvi in selectedListView.Items)
            {
                // Reference comparison, so only the same TestSettings object is reselected.
                if (settings == lvi.Tag)
                {
                    lvi.Selected = true;
                }
            }
        }

        private void AddTestsToList()
        {
            // The list is cleared even when no protocol is selected, so a removed protocol's tests
            // do not remain.
            selectedListView.Items.Clear();
            if (SelectedProtocol == null)
            {
                return;
            }
            foreach (TestSettings settings in SelectedProtocol.Tests)
            {
                AddTestToListView(settings);
            }
            if (SelectedProtocol.Tests.Count > 0)
            {
                // Selecting the first test enables the buttons that need a selection once
                // DisplayLogic runs.
                selectedListView.SelectedIndices.Add(0);
            }
        }

        private void AddTestToListView(TestSettings test)
        {
            string name = test.TestName;
            
            // The marker is added only when a test has neither levels nor frequencies.
            if (test.CommonSettings.Levels.Count == 0 && test.CommonSettings.Frequencies.Count == 0)
            {
                name += " (" + Resources.Unconfigured + ")";
            }
            // The checkbox and icon both show AutoRun, the same state that
            // SelectedListView_ItemChecked keeps in sync.
            var item = new ListViewItem(name)
            {
                Tag = test,
                Checked = test.CommonSettings.AutoRun,
                ImageIndex = test.CommonSettings.AutoRun ? 1 : 0,
                ToolTipText = Resources.AutoRun // will display if showitemtooltip = true
            };

            selectedListView.Items.Add(item);
        }

        private void DisplayLogic()
        {
            // With no protocol, every protocol and test action button is disabled.
            if (SelectedProtocol == null)
            {
                exportButton.Enabled = false;
                settingsButton.Enabled = false;
                deleteButton.Enabled = false;
                printWizardButton.Enabled = false;
                upButton.Enabled = downButton.Enabled = false;
                addButton.Enabled = removeTestButton.Enabled = false;
                return;
            }
            // Read-only or factory protocols cannot be exported or have tests added, removed,
            // reordered or sent to the print wizard.
            bool factoryEditReadOnlyComb = SelectedProtocol.ReadOnly || SelectedProtocol.FactoryProtocol;
            exportButton.Enabled = !factoryEditReadOnlyComb;
            // Setting Checked can raise checkBoxReadonly_CheckedChanged, which writes the same
            // value back and calls this method again.
            checkBoxReadonly.Checked = SelectedProtocol.ReadOnly;
            //  disables if readonly
            if (factoryEditReadOnlyComb)
            {
                /* Edit */
                addButton.Enabled = removeTestButton.Enabled = upButton.Enabled = downButton.Enabled = printWizardButton.Enabled = false;
            }
            else
            {
                /* Edit */
                printWizardButton.Enabled = true;
                removeTestButton.Enabled = (selectedListView.SelectedItems.Count > 0);
                // Reordering needs at least two tests and a selection.
                upButton.Enabled = downButton.Enabled = (selectedListView.Items.Count > 1 && selectedListView.SelectedItems.Count > 0);
                addButton.Enabled = (testSelectionListView.SelectedItems.Count > 0);
                // An editable protocol can be exported only once it is no longer new, that is
                // after it has been saved.
                this.exportButton.Enabled = !SelectedProtocol.IsNew;
            }
            if (selectedListView.Items.Count == 0)
            {
                upButton.Enabled = downButton.Enabled = removeTestButton.Enabled = false;
            }

            // Deleting is allowed for user protocols that are already saved; the settings button
            // depends only on having tests, so read-only protocols can still open their settings.
            deleteButton.Enabled = !SelectedProtocol.FactoryProtocol && !SelectedProtocol.IsNew;
            settingsButton.Enabled = selectedListView.Items.Count > 0;
        }

        private void FillInTestTypes()
        {
            // Each entry's Tag holds the test type as an int, which addButton_Click reads to
            // decide which test to create.
            ListViewItem item = new ListViewItem(new EnumWrapper<TestType>(TestType.Distortion).ToString())
            {
                Tag = (int)TestType.Distortion
            };
            testSelectionListView.Items.Add(item);
            item = new ListViewItem(new EnumWrapper<TestType>(TestType.DPGram).ToString())
            {
                Tag = (int)TestType.DPGram
            };
            testSelectionListView.Items.Add(item);
        }

        private bool ValidateSelectedProtocol(bool saving)
        {
            // With no protocol there is nothing to check.
            if (SelectedProtocol == null)
            {
                return true; //empty protocol
            }
            // Checks run in a fixed order and stop at the first failure: at least one test, all
            // tests configured, I/O levels within limits, a non-empty name, and a unique name for
            // new protocols.
            if (SelectedProtocol.Tests.Count == 0)
            {
                MessageBox.Show(this, Resources.AddTest, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (HasUnconfiguredTests())
            {
                MessageBox.Show(this, Resources.UnconfiguredTests, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (TestContainesIlligalValues())
            {
                MessageBox.Show(this, Resources.IlligalDPIOSettings, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (selectedProtocolComboBox.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, Resources.EmptyText, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                selectedProtocolComboBox.Focus();
                return false;
            }
            // Case unrelavant
            if (SelectedProtocol.IsNew)
            {
                // For new protocols the name must differ, ignoring case and surrounding spaces,
                // from every other protocol in AllProtocols; the protocol itself is skipped
                // through Equals.
                foreach (ProtocolSettings ps in protocolSettingsCollection.AllProtocols)
                {
                    if (!ps.Equals(SelectedProtocol))
                    {
                        if (ps.Name.ToLower().Trim() == selectedProtocolComboBox.Text.ToLower().Trim())
                        {
                            MessageBox.Show(this, Resources.NameExists, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            selectedProtocolComboBox.Focus();
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// True when a Distortion (I/O) level exceeds the maximum for that test's frequency.
        /// </summary>
        private bool TestContainesIlligalValues()
        {
            // Stops at the first level above the maximum that DpSettingsDefaultValues gives for
            // the test's frequency; tests of other types are not checked.
            if (SelectedProtocol == null)
            {
                return false; // empty protocol
            }
            foreach (TestSettings ts in SelectedProtocol.Tests)
            {
                if (ts.CommonSettings.TestType == TestType.Distortion)
                {
                    foreach (Level le in ts.CommonSettings.Levels)
                    {
                        if (DpSettingsDefaultValues.GetMaximal(ts.CommonSettings.Frequency.Value) < le.Value)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compress the input string and stores it in a new file. Read about GZipStrem <see cref="http://msdn.microsoft.com/en-us/library/system.io.compression.gzipstream%28v=vs.80%29.aspx"/>.
        /// The compress format is specified in <see cref="http://www.ietf.org/rfc/rfc1952.txt"/>
        /// </summary>
        /// <param name="text">The text to be compressed</param>
        /// <param name="fileName">The file name where the compressed text will be stored</param>
        private static void Compress(string text, string fileName)
        {
            // UTF-8 bytes are written through gzip; Decompress reads them back with a
            // StreamReader, whose default encoding is UTF-8.
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (Stream output = File.Create(fileName))
            using (var gzip = new GZipStream(output, CompressionMode.Compress, true))
            {
                gzip.Write(data, 0, data.Length);
                gzip.Flush(); // Use this to ensure all data will be flushed into the file
                // The gzip stream leaves the file stream open, so it is closed here first to write
                // the gzip trailer while the file is still open; the outer using then closes the
                // file.
                gzip.Close();
            }
        }

        /// <summary>
        /// Decompress a compressed file into a string. Read about GZipStrem <see cref="http://msdn.microsoft.com/en-us/library/system.io.compression.gzipstream%28v=vs.80%29.aspx"/>.
        /// The compress format is specified in <see cref="http://www.ietf.org/rfc/rfc1952.txt"/>
        /// </summary>
        /// <param name="fileName">The file to decompress</param>
        /// <returns>A string containing the decompressed file</returns>
        private static string Decompress(string fileName)
        {
            // The stream chain is file, then gzip, then a text reader; the whole file is read as
            // one string and each stream is disposed in reverse order.
            using (Stream input = File.OpenRead(fileName))
            using (var gzip = new GZipStream(input, CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip))
            {
                string s = reader.ReadToEnd();
                gzip.Close();
                return s;
            }            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns imageList1, the only component created with the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls, applies the layout resources and wires the handlers; the delete
        /// button is wired to removeProtocolButton_Click. ItemChecked is not attached here but in
        /// the Load handler, and buttonCancel carries the Cancel result and is the form's
        /// CancelButton, so Escape runs the same handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolSetupDialog));
            this.importButton = new ZALNERO.Common.UI.Button();
            this.groupBoxAvailableTests = new ZALNERO.Common.UI.GroupBox();
            this.testSelectionListView = new ZALNERO.Common.UI.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.selectedListView = new ZALNERO.Common.UI.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.labelSelectedProtocol = new ZALNERO.Common.UI.Label();
            this.removeTestButton = new ZALNERO.Common.UI.Button();
            this.groupBoxSelectedTests = new ZALNERO.Common.UI.GroupBox();
            this.printWizardButton = new ZALNERO.Common.UI.Button();
            this.downButton = new ZALNERO.Common.UI.Button();
            this.upButton = new ZALNERO.Common.UI.Button();
            this.settingsButton = new ZALNERO.Common.UI.Button();
            this.groupBoxProtocols = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxReadonly = new ZALNERO.Common.UI.CheckBox();
            this.addButton = new ZALNERO.Common.UI.Button();
            this.selectedProtocolComboBox = new ZALNERO.Common.UI.ComboBox();
            this.exportButton = new ZALNERO.Common.UI.Button();
            this.newButton = new ZALNERO.Common.UI.Button();
            this.deleteButton = new ZALNERO.Common.UI.Button();
            this.buttonApply = new ZALNERO.Common.UI.Button();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.buttonOk = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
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
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // groupBoxAvailableTests
            // 
            this.groupBoxAvailableTests.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxAvailableTests.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxAvailableTests.Controls.Add(this.testSelectionListView);
            this.groupBoxAvailableTests.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBoxAvailableTests, "groupBoxAvailableTests");
            this.groupBoxAvailableTests.MakeRoomForImage = false;
            this.groupBoxAvailableTests.Name = "groupBoxAvailableTests";
            this.groupBoxAvailableTests.TabStop = false;
            // 
            // testSelectionListView
            // 
            resources.ApplyResources(this.testSelectionListView, "testSelectionListView");
            this.testSelectionListView.AllowDrop = true;
            this.testSelectionListView.AutoArrange = false;
            this.testSelectionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.testSelectionListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.testSelectionListView.FullRowSelect = true;
            this.testSelectionListView.HideSelection = false;
            this.testSelectionListView.LargeImageList = this.imageList1;
            this.testSelectionListView.Name = "testSelectionListView";
            this.testSelectionListView.Scrollable = false;
            this.testSelectionListView.ShowGroups = false;
            this.testSelectionListView.ShowItemToolTips = true;
            this.testSelectionListView.SmallImageList = this.imageList1;
            this.testSelectionListView.TileSize = new System.Drawing.Size(250, 22);
            this.testSelectionListView.UseCompatibleStateImageBehavior = false;
            this.testSelectionListView.SelectedIndexChanged += new System.EventHandler(this.testSelectionListView_SelectedIndexChanged);
            this.testSelectionListView.DoubleClick += new System.EventHandler(this.testSelectionListView_DoubleClick);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "UnCheck_green_16x16.png");
            this.imageList1.Images.SetKeyName(1, "Check_green_16x16.png");
            // 
            // selectedListView
            // 
            resources.ApplyResources(this.selectedListView, "selectedListView");
            this.selectedListView.AllowDrop = true;
            this.selectedListView.AutoArrange = false;
            this.selectedListView.CheckBoxes = true;
            this.selectedListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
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
            this.selectedListView.SelectedIndexChanged += new System.EventHandler(this.selectedListView_SelectedIndexChanged);
            this.selectedListView.DoubleClick += new System.EventHandler(this.selectedListView_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // labelSelectedProtocol
            // 
            this.labelSelectedProtocol.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSelectedProtocol.BorderWidth = 1F;
            resources.ApplyResources(this.labelSelectedProtocol, "labelSelectedProtocol");
            this.labelSelectedProtocol.Name = "labelSelectedProtocol";
            this.labelSelectedProtocol.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSelectedProtocol.SubIndicatorItem01 = true;
            this.labelSelectedProtocol.SubText = "";
            this.labelSelectedProtocol.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // removeTestButton
            // 
            this.removeTestButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.removeTestButton, "removeTestButton");
            this.removeTestButton.Name = "removeTestButton";
            this.removeTestButton.Click += new System.EventHandler(this.removeTestButton_Click);
            // 
            // groupBoxSelectedTests
            // 
            this.groupBoxSelectedTests.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxSelectedTests.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxSelectedTests.Controls.Add(this.printWizardButton);
            this.groupBoxSelectedTests.Controls.Add(this.downButton);
            this.groupBoxSelectedTests.Controls.Add(this.upButton);
            this.groupBoxSelectedTests.Controls.Add(this.selectedListView);
            this.groupBoxSelectedTests.Controls.Add(this.removeTestButton);
            this.groupBoxSelectedTests.Controls.Add(this.settingsButton);
            this.groupBoxSelectedTests.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBoxSelectedTests, "groupBoxSelectedTests");
            this.groupBoxSelectedTests.MakeRoomForImage = false;
            this.groupBoxSelectedTests.Name = "groupBoxSelectedTests";
            this.groupBoxSelectedTests.TabStop = false;
            // 
            // printWizardButton
            // 
            this.printWizardButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.printWizardButton, "printWizardButton");
            this.printWizardButton.Name = "printWizardButton";
            this.printWizardButton.Click += new System.EventHandler(this.printWizardButton_Click);
            // 
            // downButton
            // 
            resources.ApplyResources(this.downButton, "downButton");
            this.downButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.downButton.Name = "downButton";
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // upButton
            // 
            resources.ApplyResources(this.upButton, "upButton");
            this.upButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.upButton.Name = "upButton";
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // settingsButton
            // 
            this.settingsButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.settingsButton, "settingsButton");
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // groupBoxProtocols
            // 
            this.groupBoxProtocols.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxProtocols.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxProtocols.Controls.Add(this.checkBoxReadonly);
            this.groupBoxProtocols.Controls.Add(this.addButton);
            this.groupBoxProtocols.Controls.Add(this.labelSelectedProtocol);
            this.groupBoxProtocols.Controls.Add(this.groupBoxSelectedTests);
            this.groupBoxProtocols.Controls.Add(this.importButton);
            this.groupBoxProtocols.Controls.Add(this.groupBoxAvailableTests);
            this.groupBoxProtocols.Controls.Add(this.selectedProtocolComboBox);
            this.groupBoxProtocols.Controls.Add(this.exportButton);
            this.groupBoxProtocols.Controls.Add(this.newButton);
            this.groupBoxProtocols.Controls.Add(this.deleteButton);
            resources.ApplyResources(this.groupBoxProtocols, "groupBoxProtocols");
            this.groupBoxProtocols.MakeRoomForImage = false;
            this.groupBoxProtocols.Name = "groupBoxProtocols";
            this.groupBoxProtocols.TabStop = false;
            // 
            // checkBoxReadonly
            // 
            resources.ApplyResources(this.checkBoxReadonly, "checkBoxReadonly");
            this.checkBoxReadonly.ForeColor = System.Drawing.Color.White;
            this.checkBoxReadonly.Name = "checkBoxReadonly";
            this.checkBoxReadonly.UseVisualStyleBackColor = true;
            this.checkBoxReadonly.CheckedChanged += new System.EventHandler(this.checkBoxReadonly_CheckedChanged);
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.addButton.Name = "addButton";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // selectedProtocolComboBox
            // 
            this.selectedProtocolComboBox.AllowDrop = true;
            this.selectedProtocolComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.selectedProtocolComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.selectedProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(this.selectedProtocolComboBox, "selectedProtocolComboBox");
            this.selectedProtocolComboBox.Name = "selectedProtocolComboBox";
            this.selectedProtocolComboBox.SelectionChangeCommitted += new System.EventHandler(this.selectedProtocolComboBox_SelectionChangeCommitted);
            this.selectedProtocolComboBox.TextUpdate += new System.EventHandler(this.selectedProtocolComboBox_TextUpdate);
            // 
            // exportButton
            // 
            this.exportButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.Name = "exportButton";
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // newButton
            // 
            this.newButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.Name = "newButton";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Click += new System.EventHandler(this.removeProtocolButton_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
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
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBoxProtocols);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProtocolSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProtocolSetupDialog_FormClosing);
            this.Load += new System.EventHandler(this.ProtocolSetupDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProtocolSetupDialog_KeyDown);
            this.groupBoxAvailableTests.ResumeLayout(false);
            this.groupBoxSelectedTests.ResumeLayout(false);
            this.groupBoxProtocols.ResumeLayout(false);
            this.groupBoxProtocols.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
