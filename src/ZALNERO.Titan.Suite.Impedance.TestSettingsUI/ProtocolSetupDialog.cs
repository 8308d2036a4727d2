/*
 * Implements a modal dialog for protocols. The user picks a stored protocol in a combo box, builds
 * its ordered test list from a fixed catalogue of test types, edits per-test settings, lays out
 * result displays with a display wizard, and imports or exports protocols as zip archives that
 * hold an XML file plus media. Edits go to a local copy of the visible protocol list (protocols)
 * and to currentProtocol. Nothing reaches the shared ProtocolSettingsHolder until AttemptSave, run
 * by OK or Apply, pushes additions, removals and renames back and saves. The combo box items and
 * the protocols list are kept in the same order, so a combo index is used directly as a list
 * index. Three flags (isDirty, displayIsDirty, protocolDeleted) decide whether Cancel asks for
 * confirmation and whether a save does any work; switching protocol, New and Import each ask
 * before discarding unsaved edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using ZALNERO.Common.UI;
using ZALNERO.Common.DisplayWizard;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using ImpCommon;
using Button = ZALNERO.Common.UI.Button;
using ComboBox = ZALNERO.Common.UI.ComboBox;
using GroupBox = ZALNERO.Common.UI.GroupBox;
using Label = ZALNERO.Common.UI.Label;
using ListView = ZALNERO.Common.UI.ListView;
using TableLayoutPanel = ZALNERO.Common.UI.TableLayoutPanel;

// ReSharper disable once CheckNamespace
namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    using Properties = ZALNERO.SuiteCommon.SuiteResources.Properties;
	/// <summary>
	/// Dialog for creating, editing, importing and exporting test protocols.
	/// </summary>
	// ReSharper disable once InconsistentNaming
    public class ProtocolSetupDialog : GradientForm
	{
		#region Members

        /// <summary>
        /// Shared store of all protocols. This dialog reads visible protocols from it and writes
        /// changes back to it only in UpdateGlocalProtocolList and SaveProtocol.
        /// </summary>
        readonly ProtocolSettingsHolder settingsHolder            = ProtocolSettingsHolder.Instance();
        /// <summary>
        /// Protocol being shown and edited. It is an element of protocols, so test list edits
        /// change that list entry in place. CheckforChangesPromptAndReload can leave it null until
        /// the next load.
        /// </summary>
        ProtocolSettings                currentProtocol           = new ProtocolSettings();
        /// <summary>
        /// Name the protocol had before a confirmed rename. An empty string means no rename is
        /// pending. UpdateGlocalProtocolList applies the rename to the holder and then clears this
        /// value.
        /// </summary>
        string                          oldProtocolName           = "";
        /// <summary>
        /// Combo index of the protocol last loaded. SelectionChangeCommitted compares against it to
        /// skip reloads and to restore the selection when the user refuses to discard changes; -1
        /// means no selection.
        /// </summary>
        int                             previousProtocolIndex     = -1;
        /// <summary>
        /// Backing field of IsDirty. Some paths write it directly so that the enabled state of the
        /// Apply and OK buttons is left unchanged.
        /// </summary>
        bool                            isDirty;
        /// <summary>
        /// Set when the display wizard returns OK or when any combined-display export exists. It
        /// makes AttemptSave rebuild the test views from panelExports.
        /// </summary>
        bool                            displayIsDirty;
        /// <summary>
        /// Set by the Delete button so that AttemptSave still syncs the list with the holder when
        /// no other edit was made.
        /// </summary>
        bool                            protocolDeleted;
        /// <summary>
        /// Protocol produced by ImportProtocol. importButton_Click reads it right after that call
        /// returns, so the call order matters.
        /// </summary>
        ProtocolSettings                importSettings;
        /// <summary>
        /// Display layouts of currentProtocol: at most one combined display and one single display
        /// per shared panel. Removing or reordering tests asks to clear this list whenever it is
        /// non-empty.
        /// </summary>
        public List<PanelExport>        panelExports;

		/// <summary>
		/// Suite logic handed in by the caller; it is used only to create the print wizard.
		/// </summary>
		readonly ISuiteLogic suite;
        
        #region Components

		private System.Windows.Forms.ColumnHeader  columnHeader2;
        private System.Windows.Forms.ColorDialog   colorDialog1;
        private ListView                           testSelectionListView;
        private System.Windows.Forms.ColumnHeader  columnHeader1;
        private GroupBox                           groupBoxAvailableTests;
        private Label                              labelSelectedProtocol;
        private Button                             newButton;
        private Button                             deleteButton;
        public  ComboBox                           testComboBox;
        private Button                             importButton;
        private Button                             exportButton;
        private Button                             buttonOk;
        private Button                             buttonCancel;
        private Button                             settingsButton;
        private Button                             removeTestButton;
        private ListView                           selectedListView;
        private GroupBox                           groupBoxSelectedTests;
        private GroupBox                           groupBoxProtocols;
        private Button                             buttonApply;
        private System.Windows.Forms.SaveFileDialog exportFileDialog;
        private System.Windows.Forms.OpenFileDialog importFileDialog;
        private Button                             downButton;
        private Button                             upButton;
        private Button                             addButton;
        private Button                             printWizardButton;
        private System.Windows.Forms.ImageList     imageList1;
        private Button                             displayWizardButton;

        #endregion

		/// <summary>
		/// The required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #endregion

        #region Properties
		/// <summary>
		/// The print wizard.
		/// </summary>
		private IPrintWizard printWizard;
		/// <summary>
		/// Gets the print wizard.
		/// </summary>
		/// <value>The print wizard.</value>
		private IPrintWizard PrintWizard
		{
			// Lazily created on first use with the template ID of the holder's current protocol at
			// that moment, then reused for every later print, export and import.
			get
			{
				if (printWizard == null)
				{
					printWizard = Tools.GetPrintWizard(suite, settingsHolder.CurrentProtocolSettings.PrintTemplateID, null);
				}
				return printWizard;

			}
		}
        /// <summary>
        /// Becomes true after any successful Apply and is never reset in this class, so a caller
        /// can tell that a save happened even if the dialog is later cancelled.
        /// </summary>
        public bool HasApplyBeenPressed { get; private set; }

        /// <summary>
        /// Sets/Gets if this window has been changed form previous state
        /// </summary>
        public bool IsDirty
        {
            // Setting IsDirty enables or disables Apply and OK together, so both buttons follow
            // the pending-changes state.
            get { return isDirty; }
            set { isDirty = value; buttonApply.Enabled = value; buttonOk.Enabled = value; }
        }
        #endregion

        #region Methods
        
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="suite"></param>
		public ProtocolSetupDialog(ISuiteLogic suite)
		{
            // Stored before InitializeComponent because the PrintWizard property needs it later.
            this.suite = suite;
            // Controls must exist before UpdateResources and the AddTestType calls below touch
            // them.
            InitializeComponent();
            UpdateResources();

			// Caps the typed protocol name at the suite-wide protocol name length.
			testComboBox.MaxLength = SuiteConstants.ProtocolNameLength;

            // Builds the TestType-to-tag map that CreateTestListViewItem and AddListViewItem need.
            InitDictionary();
            // The order of these calls fixes the order of the available-tests list. The Load
            // handler selects item 0, which is the first entry added here.
            AddTestType(global::ImpCommon.Properties.Resources.WideBandTympanometry, TestType.WideBandTympanometry);
            AddTestType(global::ImpCommon.Properties.Resources.WideBandAbsorbance, TestType.WideBandAbsorbance);
            AddTestType(global::ImpCommon.Properties.Resources.Tympanometry, TestType.Tympanometry);

            AddTestType(global::ImpCommon.Properties.Resources.Reflex, TestType.Reflex);
            AddTestType(global::ImpCommon.Properties.Resources.ReflexDecay, TestType.Decay);
            AddTestType(global::ImpCommon.Properties.Resources.ReflexLatency, TestType.Latency);
            AddTestType(global::ImpCommon.Properties.Resources.ETFNonPerforatedEardrum, TestType.ETF1);
            AddTestType(global::ImpCommon.Properties.Resources.ETFPerforatedEardrum, TestType.ETF2);
            AddTestType(global::ImpCommon.Properties.Resources.ETFPatulousEustachianTube, TestType.ETF3);
            AddTestType(global::ImpCommon.Properties.Resources.ESRTtest, TestType.ESRT);
            AddTestType(global::ImpCommon.Properties.Resources.Pause, TestType.PauseMessage);
            
            // Overrides the Cancel result that the designer assigned; InitializeComponent has
            // already run, so None takes effect. The button then no longer closes the dialog by
            // itself, and Cancel_Click decides whether to close.
            buttonCancel.DialogResult = DialogResult.None;
		}

        /// <summary>
        /// Replaces every caption and dialog title with localised strings from the shared
        /// resources, plus one string from the common impedance resources.
        /// </summary>
        private void UpdateResources()
        {            
            Text = Properties.Resources.ProtocolSetupDialogHeader;
            groupBoxProtocols.Text = Properties.Resources.GroupBoxHeaderProtocols;
            labelSelectedProtocol.Text = Properties.Resources.LabelSelectedProtocolColon;
            printWizardButton.Text = Properties.Resources.ButtonPrintWizard;
            deleteButton.Text = Properties.Resources.ButtonDelete;
            importButton.Text = Properties.Resources.ButtonImport;
            newButton.Text = Properties.Resources.ButtonNew;
            exportButton.Text = Properties.Resources.ButtonExport;
            groupBoxAvailableTests.Text = Properties.Resources.GroupBoxHeaderAvailableTests;
            addButton.Text = Properties.Resources.ButtonAdd;
            groupBoxSelectedTests.Text = Properties.Resources.GroupBoxHeaderSelectedTests;
            settingsButton.Text = Properties.Resources.ButtonSettings;
            removeTestButton.Text = Properties.Resources.ButtonRemove;
            displayWizardButton.Text = global::ImpCommon.Properties.Resources.StringProtocolSetupDisplayWizard;
            buttonOk.Text = Properties.Resources.OkButton;
            buttonCancel.Text = Properties.Resources.CancelButton;
            buttonApply.Text = Properties.Resources.ApplyButton;
            importFileDialog.Title = Properties.Resources.ImportProtocolDialogHeader;
            exportFileDialog.Title = Properties.Resources.ExportProtocolDialogHeader;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Runs when the form first loads: selects the first catalogue entry so Add has a target,
        /// fills the combo from the holder, then loads the protocol the combo ended up on.
        /// </summary>
        private void TestProtocolDesignerDialog_Load(object sender, EventArgs e)
        {
            testSelectionListView.Items[0].Selected = true;
            ReloadProtocols();

            LoadProtocol();
        }
        #endregion

        #region ProtocolRelated
        private String currentProtocolName;
        List<ProtocolSettings> protocols;
        /// <summary>
        /// Fetches the visible protocols afresh from the holder and picks the last active protocol
        /// as the one to select. Any unsaved local list edits are dropped.
        /// </summary>
        private void ReloadProtocols()
        {
            protocols = settingsHolder.GetVisibleProtocols();
            // If the last active GUID matches no protocol, the name stays null; nothing matches in
            // the loop below and the first protocol is selected.
            currentProtocolName = settingsHolder.FindProtocolByGuid(settingsHolder.LastActiveProtocol)?.Name;

            // Clear the list....
            testComboBox.Items.Clear();

            // For protocols named A, B, C with currentProtocolName B, the loop ends with
            // selectedIndex 1. With no match it stays -1 and is raised to 0 below.
            int selectedIndex=-1;

            // repopulate the list...
            for(int j=0; j<protocols.Count; j++)
            {
                // Add a new item to the list...
                testComboBox.Items.Add(protocols[j].Name);

                // Try to find the desirable protocol name...
                if(protocols[j].Name == currentProtocolName)
                    selectedIndex = j;
            }

            // Set the combo box to the proper position....
            if(selectedIndex<0)
                selectedIndex = 0;

            // With an empty list no index is set, the combo stays at -1 and previousProtocolIndex
            // records -1.
            if((testComboBox.Items.Count>0) && (selectedIndex>-1))
                testComboBox.SelectedIndex = selectedIndex;

            // Recording the index here stops the next SelectionChangeCommitted from treating this
            // programmatic selection as a user change.
            previousProtocolIndex = testComboBox.SelectedIndex;
        }


        /// <summary>
        /// Same refill as ReloadProtocols but from the local protocols list and the current
        /// currentProtocolName, so local additions, removals and renames show without touching the
        /// holder.
        /// </summary>
        void UpdateProtocols()
        {
            // Clear the list....
            testComboBox.Items.Clear();

            int selectedIndex=-1;

            // repopulate the list...
            for(int j=0; j<protocols.Count; j++)
            {
                // Add a new item to the list...
                testComboBox.Items.Add(protocols[j].Name);

                // Try to find the desirable protocol name...
                if(protocols[j].Name == currentProtocolName)
                    selectedIndex = j;
            }

            // Set the combo box to the proper position....
            if(selectedIndex<0)
                selectedIndex = 0;

            if((testComboBox.Items.Count>0) && (selectedIndex>-1))
                testComboBox.SelectedIndex = selectedIndex;

            // Keeps previousProtocolIndex equal to the new selection, for the same reason as in
            // ReloadProtocols.
            previousProtocolIndex = testComboBox.SelectedIndex;
        }

        // ReSharper disable once InconsistentNaming
        void UpdateGlocalProtocolList()
        {
            // Keep in mind that only "visible" protocols are added/removed/etc....

            // Get the visible protocols....
            List<ProtocolSettings> visibleProtocols = settingsHolder.GetVisibleProtocols();

            // Add new protocols if any...
            foreach(ProtocolSettings ps in protocols)
            {
                // Any local protocol the holder does not yet list is new or imported. Its IsNew
                // flag is cleared as it is handed over.
                if(settingsHolder.ContainsProtocol(visibleProtocols, ps)==false)
                {
                    ps.IsNew = false;
                    settingsHolder.AddProtocol(ps);
                }
            }
            // Remove protocols...
            foreach(ProtocolSettings ps in visibleProtocols)
            {
                // Any visible holder protocol no longer in the local list was deleted with the
                // Delete button since the last save.
                if(settingsHolder.ContainsProtocol(protocols, ps)==false)
                    settingsHolder.Remove(ps.Name);
            }

            // A pending rename is applied by passing the trimmed combo text as the new name and
            // the remembered name as the old one.
            if(oldProtocolName!="")
                settingsHolder.RenameProtocol(testComboBox.Text.Trim(), oldProtocolName);

            // The protocol just saved becomes the holder's current and last active one, so
            // ReloadProtocols reselects it next time.
            settingsHolder.CurrentProtocolSettings = currentProtocol;
            settingsHolder.LastActiveProtocol = currentProtocol.Guid;

            // Clear the oldProtocol name....
            oldProtocolName = "";
        }
        #endregion
        
        #region Testlist related

        /// <summary>
        /// Appends one catalogue entry to the available-tests list. Its Tag holds the TestType enum
        /// value itself, which AddItemsToSelectedListBox later casts back.
        /// </summary>
        void AddTestType(string name, TestType tag)
        {
            // Each entry is drawn in black on white in 11-pixel bold Tahoma, with the icon that
            // FindIconIndex picks for the type.
            ListViewItem item = new ListViewItem(new string[] { name }, FindIconIndex(tag),
                Color.Black, Color.White, new System.Drawing.Font("Tahoma", 11, FontStyle.Bold, GraphicsUnit.Pixel));
            item.Tag = tag;
            testSelectionListView.Items.Add(item);
        }

        

        /// <summary>
        /// Maps each test type to the string Tag used for items built from saved settings. Reflex
        /// and Ipsi share the tag "Reflex".
        /// </summary>
        Dictionary<TestType, string> tagTestTypeDictionary;
        /// <summary>
        /// A test type with no entry here makes CreateTestListViewItem and AddListViewItem throw
        /// KeyNotFoundException when a protocol containing it is shown.
        /// </summary>
        void InitDictionary()
        {
            tagTestTypeDictionary = new Dictionary<TestType, string>(10);
            tagTestTypeDictionary[TestType.WideBandTympanometry]="WideBandTympanometry";
            tagTestTypeDictionary[TestType.WideBandAbsorbance]="WideBandAbsorbance";
            tagTestTypeDictionary[TestType.Tympanometry]="Tympanometry";
            tagTestTypeDictionary[TestType.Latency]="ReflexLatency";
            tagTestTypeDictionary[TestType.Decay]="ReflexDecay";
            tagTestTypeDictionary[TestType.Reflex]="Reflex";
            tagTestTypeDictionary[TestType.Ipsi]="Reflex";
            tagTestTypeDictionary[TestType.ETF1]="ETFNonPerforated";
            tagTestTypeDictionary[TestType.ETF2]="ETFPerforated";
            tagTestTypeDictionary[TestType.ETF3]="ETFTube";
            tagTestTypeDictionary[TestType.ESRT]="eSRT";
            tagTestTypeDictionary[TestType.SPT]="SweepedProbeTone";
            tagTestTypeDictionary[TestType.PauseMessage]="Pause";
        }

        /// <summary>
        /// Like every click handler here, this ignores mouse clicks with a button other than left.
        /// Keyboard activation arrives as plain EventArgs, and direct calls pass null; both go
        /// through.
        /// </summary>
        void addButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            AddItemsToSelectedListBox();
            IsDirty = true;
        }

        /// <summary>
        /// Copies every selected catalogue entry to the end of the protocol's test list and the
        /// selected-tests view, then moves the catalogue selection on so repeated Add presses walk
        /// the catalogue.
        /// </summary>
        private void AddItemsToSelectedListBox()
        {
            if (testSelectionListView.SelectedIndices.Count > 0)
            {
                // Index of the last selected catalogue entry, which decides where the selection
                // moves after the copy.
                int index = testSelectionListView.SelectedIndices[testSelectionListView.SelectedIndices.Count - 1];
                foreach (ListViewItem item in testSelectionListView.SelectedItems)
                {
                    // The clone keeps the catalogue Tag, a TestType value, so the cast two lines
                    // below works for items added this way.
                    ListViewItem itemNew = (ListViewItem)item.Clone();
                    itemNew.Checked = true;
                    selectedListView.Items.Add(itemNew);
                    // The next two lines assume AddTest appends, so the new test is the last one
                    // in TestsList; its name and auto-run flag are taken from the list item.
                    currentProtocol.AddTest((TestType)itemNew.Tag);
                    currentProtocol.TestsList[currentProtocol.TestsList.Count - 1].TestName = itemNew.Text;
                    currentProtocol.TestsList[currentProtocol.TestsList.Count - 1].AutoRun = itemNew.Checked;
                    item.Selected = false;
                }
                // With 11 catalogue items (indices 0 to 10), a last selection at 3 moves to 4,
                // while a last selection at 10 wraps to item 0.
                if (testSelectionListView.Items.Count - 1 > index)
                {
                    testSelectionListView.Items[index + 1].Selected = true;
                    testSelectionListView.Items[index + 1].Focused = true;
                    testSelectionListView.Select();
                }
                else
                {
                    testSelectionListView.Items[0].Selected = true;
                    testSelectionListView.Items[0].Focused = true;
                    testSelectionListView.Select();
                }
                // The newly added test becomes the selected row, so Settings and Remove act on it.
                if (selectedListView.Items.Count > 0)
                    selectedListView.Items[selectedListView.Items.Count - 1].Selected = true;

                selectedListView.Select();
            }

            // Settings and Remove are enabled only while a selected test exists.
            settingsButton.Enabled = removeTestButton.Enabled = (selectedListView.SelectedIndices.Count > 0);
            IsDirty = true;
        }

        /// <summary>
        /// Double-clicking a catalogue entry adds it unless the protocol is read-only. Factory
        /// protocols are not checked here.
        /// </summary>
        private void testSelectionListView_DoubleClick(object sender, EventArgs e)
        {
            if (!currentProtocol.ReadOnly)
                AddItemsToSelectedListBox();
        }


        /// <summary>
        /// Opens the per-test settings dialog on the selected test (or the first test when none is
        /// selected), then rebuilds the selected-tests view from TestsList so any change made in
        /// the dialog shows.
        /// </summary>
        void settingsButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            int index = 0;
            // The settings dialog is opened read-only for read-only protocols and in New mode
            // otherwise.
            TitanSetupState setupState= TitanSetupState.New;
            if(currentProtocol != null && currentProtocol.ReadOnly)
                setupState = TitanSetupState.ReadOnly;

            if (selectedListView.SelectedIndices.Count > 0)
                index = selectedListView.SelectedIndices[0];

            // currentProtocol is passed by ref, so the dialog may replace the object this field
            // points to.
            var dialog = new SettingsDialog(ref currentProtocol, index, setupState, false);
            if (dialog.ShowDialog() == DialogResult.OK)
                IsDirty = true;
            
            // The view is rebuilt even when the dialog was cancelled. Rebuilt items carry string
            // tags from tagTestTypeDictionary, not TestType values.
            selectedListView.Items.Clear();
            foreach (TestSettings ts in currentProtocol.TestsList)
                selectedListView.Items.Add(CreateTestListViewItem(ts.TestName, ts.Testtype, ts.AutoRun));
        }

        /// <summary>
        /// Builds a selected-tests row for a saved test: the icon comes from FindIconIndex, the Tag
        /// from tagTestTypeDictionary, and the check box shows the auto-run flag.
        /// </summary>
        private ListViewItem CreateTestListViewItem(string itemName, TestType testType, bool check)
        {
            ListViewItem item = new ListViewItem(itemName, FindIconIndex(testType));
            // Throws KeyNotFoundException for a test type missing from tagTestTypeDictionary.
            item.Tag = tagTestTypeDictionary[testType];
            item.Checked = check;
            return item;
        }

        /// <summary>
        /// Removes the selected test from both the protocol and the view. The selected-tests list
        /// allows one selection only, so at most one test goes per click.
        /// </summary>
        void removeTestButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            if (selectedListView.SelectedIndices.Count == 0)
                return;

            // Display layouts refer to tests by index in TestsList, and removal shifts those
            // indices, so an existing layout must be cleared first; answering No cancels the
            // removal.
            if (panelExports.Count != 0)
            {
                if (global::ImpCommon.ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.removeDisplayWizardQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    panelExports.Clear();
                else
                    return;
            }
            // The protocol drops the test at the selected view index, which matches its TestsList
            // position because the view is built in TestsList order.
            if (selectedListView.Items.Count > 0 && 0 < selectedListView.SelectedIndices.Count)
                currentProtocol.RemoveTest(selectedListView.SelectedIndices[0]);

            foreach (ListViewItem item in selectedListView.SelectedItems)
                selectedListView.Items.Remove(item);

            if (selectedListView.Items.Count > 0)
                selectedListView.Items[selectedListView.Items.Count - 1].Selected = true;

            selectedListView.Select();

            settingsButton.Enabled = removeTestButton.Enabled = (selectedListView.SelectedIndices.Count > 0);

            IsDirty = true;
        }

        /// <summary>
        /// Moves the selected test one place up; Swap does the work.
        /// </summary>
        void upButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            Swap(true);
        }

        /// <summary>
        /// Swaps the selected test with its neighbour in both the view and currentProtocol, after
        /// offering to clear existing display layouts, since they index tests by position.
        /// </summary>
        void Swap(bool upDirection)
        {
            // Answering No leaves the order unchanged; Yes clears every layout before the swap.
            if (panelExports.Count != 0)
            {
                if (global::ImpCommon.ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.removeDisplayWizardQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    panelExports.Clear();
                else
                    return;
            }
            // The list is single-select, so this loop runs at most once per click.
            foreach (int index in selectedListView.SelectedIndices)
            {
                if (upDirection)
                {
                    // Items [T, R, D] with D (index 2) selected become [T, D, R], with D
                    // reselected at index 1 and protocol.Swap(1, 2) called. The top item (index 0)
                    // does not move.
                    if (index > 0 && index < selectedListView.Items.Count)
                    {
                        ListViewItem itemAbove = selectedListView.Items[index - 1];
                        ListViewItem selectedItem = selectedListView.Items[index];

                        // Both rows are cloned, both originals removed, and the clones inserted in
                        // swapped order at the two indices.
                        ListViewItem aboveClone = (ListViewItem)selectedListView.Items[index - 1].Clone();
                        ListViewItem selectedClone = (ListViewItem)selectedListView.Items[index].Clone();
                        selectedListView.Items.Remove(itemAbove);
                        selectedListView.Items.Remove(selectedItem);
                        selectedListView.Items.Insert(index - 1, selectedClone);
                        selectedListView.Items.Insert(index, aboveClone);
                        selectedListView.Items[index - 1].Selected = true;

                        this.currentProtocol.Swap(index - 1, index);
                        IsDirty = true;
                    }
                }
                else
                {
                    // Items [T, R, D] with T (index 0) selected become [R, T, D], with T
                    // reselected at index 1. The last item cannot move down.
                    if (index + 1 < selectedListView.Items.Count)
                    {
                        ListViewItem itemBelow = selectedListView.Items[index + 1];
                        ListViewItem selectedItem = selectedListView.Items[index];
                        ListViewItem belowClone = (ListViewItem)selectedListView.Items[index + 1].Clone();
                        ListViewItem selectedClone = (ListViewItem)selectedListView.Items[index].Clone();
                        selectedListView.Items.Remove(selectedItem);
                        selectedListView.Items.Remove(itemBelow);
                        selectedListView.Items.Insert(index, belowClone);
                        selectedListView.Items.Insert(index + 1, selectedClone);
                        selectedListView.Items[index + 1].Selected = true;

                        // Called with the higher index first; the up case passes them in the
                        // opposite order.
                        this.currentProtocol.Swap(index + 1, index);

                        IsDirty = true;
                    }
                }
                selectedListView.Select();
                
            }
        }

        /// <summary>
        /// Moves the selected test one place down; Swap does the work.
        /// </summary>
        void downButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            Swap(false);
        }
        #endregion

        #region Load and save protocol

        /// <summary>
        /// Shows the protocol at the combo's selected index. It rebuilds panelExports from the
        /// protocol's stored views, refills the selected-tests view and sets which edit buttons are
        /// enabled.
        /// </summary>
        void LoadProtocol()
        {
            // panelExports is created on first use and emptied on later loads, so layouts of the
            // previous protocol never carry over.
            if(panelExports==null)
                panelExports = new List<PanelExport>();
            else
                panelExports.Clear();

            // Find the selected protocol based on the name...
            if(testComboBox.SelectedIndex>=0)
            {
                // The combo index is used directly on protocols, which relies on both holding the
                // same order.
                currentProtocol = protocols[testComboBox.SelectedIndex];
                currentProtocolName = currentProtocol.Name;
                // A stored combined view becomes the first export, tagged as a combined display.
                if(currentProtocol.CombinedView!=null)
                {
                    // save all visible and combined tests to panelExports for displayWizardButton_Click
                    PanelExport panelExport = new PanelExport();
                    panelExport.panel = currentProtocol.CombinedView.Panel;
                    panelExport.Type = DisplayType.CombinedDisplay;
                    panelExport.dockingInfo = currentProtocol.CombinedView.DockingInfo;
                    panelExports.Add(panelExport);                    
                }

                selectedListView.Items.Clear();
                for (int i = 0; i < currentProtocol.TestsList.Count; i ++ )
                {
                    // get all non combined tests and save the AssociatedDisplyas first test to the panelExports list.
                    TestSettings test = currentProtocol.TestsList[i];
                    // Tests sharing a panel list the same AssociatedTests, so the panel is
                    // exported only by the test whose index comes first. For AssociatedTests [0,
                    // 2], test 0 exports it and test 2 is skipped. Views with no panel or an empty
                    // panel are skipped.
                    if(test.testView!=null && test.testView.Panel!=null && test.testView.Panel.Controls.Count>0 && test.testView.AssociatedTests.Count>0 && test.testView.AssociatedTests[0]==i)
                    {
                        PanelExport panelExport = new PanelExport();
                        panelExport.panel = test.testView.Panel;
                        panelExport.Type = DisplayType.SingleDisplay;
                        panelExport.dockingInfo = test.testView.DockingInfo;
                        panelExport.associatedDisplays = test.testView.AssociatedTests;
                        panelExports.Add(panelExport);                        
                    }
                    AddListViewItem(currentProtocol.TestsList[i].TestName, currentProtocol.TestsList[i].Testtype,
                        FindIconIndex(currentProtocol.TestsList[i].Testtype),currentProtocol.TestsList[i].AutoRun);
                }
                // Selecting the first test lets Settings act on it straight away.
                if (0 < selectedListView.Items.Count) selectedListView.Items[0].Selected = true;
            }
            
            // Factory and read-only protocols disable Add, Up, Down, Export and both wizards.
            // Delete is refused only for factory protocols, so read-only user protocols can still
            // be deleted.
            if (currentProtocol != null)
            {
                bool enable = !currentProtocol.FactoryProtocol && !currentProtocol.ReadOnly;
                addButton.Enabled = enable;
                upButton.Enabled = enable;
                downButton.Enabled = enable;
                exportButton.Enabled = enable;
                deleteButton.Enabled = !currentProtocol.FactoryProtocol;
                displayWizardButton.Enabled = enable;
                printWizardButton.Enabled = enable;

                SetProtocolComboStyle();
            }
        }

        /// <summary>
        /// An editable combo lets the user type a new name for user protocols. Factory and
        /// read-only protocols get a pick-only list, so their names cannot be edited.
        /// </summary>
        private void SetProtocolComboStyle()
        {
            //if standard protocol then drop down style
            if(!currentProtocol.FactoryProtocol && !currentProtocol.ReadOnly)
            {
                // DropDown lets text be typed; the else branch switches to DropDownList.
                this.testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
            else //set to drop down list
            {
                this.testComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

        /// <summary>
        /// Returns the index into imageList1 for a test type. The numbers follow the key order set
        /// in InitializeComponent; for example, 6 is the image keyed Pause16.ico.
        /// </summary>
        private int FindIconIndex(TestType testType)
        {
            // Any type with no case below gets 0, the image keyed tymp16.ico.
            int returnValue = 0;

            switch (testType)
            {

                case TestType.PauseMessage:
                    returnValue = 6;
                    break;


                case TestType.ETF1:
                    returnValue = 2;
                    break;
                case TestType.ETF2:
                    returnValue = 4;
                    break;
                case TestType.ETF3:
                    returnValue = 3;
                    break;
                case TestType.Latency:
                    returnValue = 5;
                    break;
                case TestType.Decay:
                    returnValue = 1;
                    break;
                case TestType.Tympanometry:
                    returnValue = 0;
                    break;
                case TestType.Ipsi:
                    // Ipsi and Reflex share image 7, the one keyed Reflex16.ico.
                    returnValue = 7;
                    break;
                case TestType.Reflex:
                    returnValue = 7;
                    break;
                case TestType.SPT:
                    returnValue = 8;
                    break;
                case TestType.WideBandTympanometry:
                    returnValue = 9;
                    break;
                case TestType.WideBandAbsorbance:
                    returnValue = 10;
                    break;
                case TestType.WideBand3DGraphControl:
                    returnValue = 11;
                    break;
                case TestType.WideBandTympTriple:
                    returnValue = 12;
                    break;
                case TestType.ESRT:
                    returnValue = 13;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Appends a selected-tests row for a saved test, using the given image index and the
        /// string tag from tagTestTypeDictionary.
        /// </summary>
        void AddListViewItem(string itemName, TestType testType, int imageIndex, bool check)
        {
            ListViewItem item;
            item = new ListViewItem(itemName, imageIndex);
            // Throws KeyNotFoundException for a test type missing from tagTestTypeDictionary.
            item.Tag = tagTestTypeDictionary[testType];
            item.Checked = check;

            selectedListView.Items.Add(item);
        }

        /// <summary>
        /// Opens the display wizard for the current protocol. It builds a test list and one preview
        /// control per distinct test family, refreshes controls inside existing layout panels, and
        /// on OK takes the wizard's panels as the new layout. The preview controls are disposed
        /// whatever the result.
        /// </summary>
        private void displayWizardButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            #region Test Lists
            // Preview controls offered to the wizard. Each one is disposed after the wizard
            // closes.
            List<UserControlClass> testList = new List<UserControlClass>();

            // One entry per test in protocol order, pauses included, so the wizard sees the full
            // sequence.
            List<TestEntry> tests = new List<TestEntry>();
            // An existing layout is cleared by using the wizard, so the user may cancel here
            // first.
            if (panelExports != null && panelExports.Count > 0)
            {
                if (global::ImpCommon.ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.ClearDisplayWizard, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    return;
            }
            // A protocol with no tests has nothing to lay out, and the wizard is not opened.
            if (currentProtocol == null || currentProtocol.TestsList.Count == 0)
                return;
            if (currentProtocol != null)
            {
                List<TestSettings> tsList = currentProtocol.TestsList;
                // One flag per test family, so a family's preview control is added at most once
                // even when the protocol holds that test several times. Reflex and Ipsi share one
                // flag.
                bool[] found = {false, false, false, false, false, false, 
                        false, false, false, false, false, false, 
                        false, false, false, false, false, false, false};

                foreach (TestSettings ts in tsList)
                {
                    TestEntry te = new TestEntry();
                    te.testName = ts.TestName;
                    // Pause steps have no display. They are passed with test type -1 and get no
                    // preview control.
                    if (ts.Testtype == TestType.PauseMessage)
                    {
                        te.testType = (DWTestType)(-1);
                        tests.Add(te);
                        continue;
                    }
                    // The cast keeps the numeric value of TestType, so the matching DWTestType
                    // members must have the same numbers.
                    te.testType = (DWTestType)ts.Testtype;
                    tests.Add(te);

                    switch (ts.Testtype)
                    {
                        // Each case below adds the family's preview control the first time the
                        // family appears. The label passed with it is its localised caption.
                        case TestType.Tympanometry:
                            if (found[0] == false)
                            {
                                ImpTestUI.TympControl tymp = new ImpTestUI.TympControl(TestType.Tympanometry);
                                testList.Add(new UserControlClass(tymp, global::ImpCommon.Properties.Resources.Tympanometry));
                                found[0] = true;
                            }
                            break;
                        case TestType.Reflex:
                        case TestType.Ipsi:
                            // The reflex preview is seeded from the first reflex test's
                            // sub-settings and level increase. The cast requires that test to be a
                            // StandardReflexSettings.
                            if (found[1] == false)
                            {
                                ImpTestUI.ReflexMatrixControl.ReflexMatrixControlFinal reflex = new ImpTestUI.ReflexMatrixControl.ReflexMatrixControlFinal();
                                // A later reflex test in the same protocol does not change this
                                // preview.
                                reflex.InitControlData(((StandardReflexSettings)ts).SubReflexSettingsList, null, ((StandardReflexSettings)ts).LevelIncrease);
                                testList.Add(new UserControlClass(reflex, global::ImpCommon.Properties.Resources.Reflex));
                                found[1] = true;
                            }
                            break;
                        case TestType.Decay:
                            if (found[4] == false)
                            {
                                ImpTestUI.ReflexDecayControl decay = new ImpTestUI.ReflexDecayControl();
                                testList.Add(new UserControlClass(decay, global::ImpCommon.Properties.Resources.StringDecay));
                                found[4] = true;
                            }
                            break;
                        case TestType.Latency:
                            if (found[5] == false)
                            {
                                ImpTestUI.ReflexLatencyControl latency = new ImpTestUI.ReflexLatencyControl();
                                testList.Add(new UserControlClass(latency, global::ImpCommon.Properties.Resources.StringLatency));
                                found[5] = true;
                            }
                            break;
                        case TestType.ETF1:
                            if (found[6] == false)
                            {
                                ImpTestUI.ETF1Control etf1 = new ImpTestUI.ETF1Control();
                                testList.Add(new UserControlClass(etf1, global::ImpCommon.Properties.Resources.ETFNonPerforated));
                                found[6] = true;
                            }
                            break;

                        case TestType.ETF2:
                            if (found[7] == false)
                            {
                                ImpTestUI.ETF2Control etf2 = new ImpTestUI.ETF2Control();
                                testList.Add(new UserControlClass(etf2, global::ImpCommon.Properties.Resources.ETFNonPerforated));
                                found[7] = true;
                            }
                            break;
                        case TestType.ETF3:
                            if (found[8] == false)
                            {
                                ImpTestUI.ETF3Control etf3 = new ImpTestUI.ETF3Control();
                                testList.Add(new UserControlClass(etf3, global::ImpCommon.Properties.Resources.ETF3));
                                found[8] = true;
                            }
                            break;
                        case TestType.SPT:
                            if (found[9] == false)
                            {
                                ImpTestUI.SweptProbeControl spt = new ImpTestUI.SweptProbeControl();
                                testList.Add(new UserControlClass(spt, global::ImpCommon.Properties.Resources.SPT));
                                found[9] = true;
                            }
                            break;
                        case TestType.WideBandAbsorbance:
                            if (found[10] == false)
                            {
                                ImpTestUI.WideBandAbsorbanceControl wba = new ImpTestUI.WideBandAbsorbanceControl();
                                testList.Add(new UserControlClass(wba, global::ImpCommon.Properties.Resources.StringWBA));
                                found[10] = true;
                            }
                            break;
                        // Wide band tympanometry offers four preview controls: the main view, a 3D
                        // graph, a triple tymp view and a dual absorbance view. After them comes
                        // the entertainment control, which is always added last.
                        case TestType.WideBandTympanometry:
                            if(found[14]==false)
                            {
                                ImpTestUI.WBT.WideBandTympanometryControl wbt = new ImpTestUI.WBT.WideBandTympanometryControl();
                                testList.Add(new UserControlClass(wbt, global::ImpCommon.Properties.Resources.WBT));
                                found[14] = true;
                            }
                            if(found[15]==false)
                            {
                                ImpTestUI.WideBandTymp3DGraphControl wbt3d = new ImpTestUI.WideBandTymp3DGraphControl();
                                testList.Add(new UserControlClass(wbt3d, global::ImpCommon.Properties.Resources.WBT3DControl));
                                found[15] = true;
                            }
                            if(found[16]==false)
                            {
                                ImpTestUI.WideBandTympTripleTympControl wbtTriple = new ImpTestUI.WideBandTympTripleTympControl();
                                testList.Add(new UserControlClass(wbtTriple, global::ImpCommon.Properties.Resources.WBTTripleTympControl));
                                found[16] = true;
                            }
                            if(found[17]==false)
                            {
                                ImpTestUI.WideBandTympDualAbsorbanceControl wbtDualAbsorbance = new ImpTestUI.WideBandTympDualAbsorbanceControl();
                                testList.Add(new UserControlClass(wbtDualAbsorbance, global::ImpCommon.Properties.Resources.WBTAbsorbance));
                                found[17] = true;
                            }
                            break;
                        case TestType.ESRT:
                            if (found[18] == false)
                            {
                                ImpTestUI.ESRTControl esrt = new ImpTestUI.ESRTControl();
                                testList.Add(new UserControlClass(esrt, global::ImpCommon.Properties.Resources.ESRTtest));
                                found[18] = true;
                            }
                            break;
                    }
                }

                //Entertainment 
                testList.Add(new UserControlClass(new ImpTestUI.EntertainmentControl(), global::ImpCommon.Properties.Resources.Entertainment));
            }

            // Each existing layout panel that does not hold docking controls gets fresh controls.
            // Every control is rebuilt by CreateFromTestSettings and put back in the same cell
            // with the same row and column spans.
            foreach (PanelExport panelExport in panelExports)
            {
                TableLayoutPanel panel = (TableLayoutPanel)panelExport.panel;
                TableLayoutControlCollection panelControls = panel.Controls;
                // Only the first control is checked, so a panel is treated as docking or
                // table-based as a whole.
                if (!(panelControls[0] is IDockingControl))
                {
                    List<int> column = new List<int>();
                    List<int> row = new List<int>();
                    List<int> columnSpan = new List<int>();
                    List<int> rowSpan = new List<int>();
                    List<UserControl> controlList = new List<UserControl>();

                    // Cell position and spans are read before the panel is cleared, because they
                    // cannot be read once the control has left the panel.
                    foreach (UserControl uc in panelControls)
                    {
                        TableLayoutPanelCellPosition position = panel.GetCellPosition(uc);
                        column.Add(position.Column);
                        row.Add(position.Row);
                        columnSpan.Add(panel.GetColumnSpan(uc));
                        rowSpan.Add(panel.GetRowSpan(uc));
                        UserControl newUC = CreateFromTestSettings(uc);
                        controlList.Add(newUC);
                    }
                    // Parallel lists are filled in the same order, so index i links a new control
                    // to its old cell and spans.
                    panel.Controls.Clear();
                    for (int i = 0; i < controlList.Count; i++)
                    {
                        panel.Controls.Add(controlList[i], column[i], row[i]);
                        panel.SetRowSpan(controlList[i], rowSpan[i]);
                        panel.SetColumnSpan(controlList[i], columnSpan[i]);
                        controlList[i].Dock = DockStyle.Fill;
                    }
                }
            }

            // The wizard starts from an empty panel list, so the user builds a new layout rather
            // than editing the old one.
            DisplayWizardForm dispForm = new DisplayWizardForm(new List<PanelExport>(), testList, tests, false, false);
            dispForm.SetDesktopLocation(5, 5);

            // Only OK replaces panelExports and copies the combined-view options. displayIsDirty
            // then makes AttemptSave rebuild the test views.
            if (dispForm.ShowDialog() == DialogResult.OK)
            {
                panelExports = dispForm.Panels;

                currentProtocol.RunTestInCombinedView = dispForm.ShowInCombinedView;
                currentProtocol.EndWithCombinedView = dispForm.EndWithCombinedView;

                displayIsDirty = true;
            }

            // Preview controls belong to this method and are disposed whether or not the wizard
            // returned OK.
            foreach (UserControlClass uc in testList)
            {
                ((System.IDisposable)uc.UserControl).Dispose();
            }
            testList.Clear();
            // The dialog is marked dirty even when the wizard was cancelled.
            IsDirty = true;
            #endregion
        }

        /// <summary>
        /// Creates a fresh control of the same kind as oldControl, matched by its Name against the
        /// control-name constants. The old control's settings are copied in via its xmlControl
        /// passed to SetControlSettings. A name that matches none of the constants throws
        /// UnknownControlException.
        /// </summary>
        UserControl CreateFromTestSettings(UserControl oldControl)
        {
            UserControl newControl;
            // The chain is checked in order and the first matching name wins.
            if (ImpConstants.TympControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.TympControl(TestType.Tympanometry);
            }
            else if (ImpConstants.ReflexControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.ReflexMatrixControl.ReflexMatrixControlFinal();
            }
            else if (ImpConstants.ReflexDecayControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.ReflexDecayControl();
            }
            else if (ImpConstants.ReflexLatencyControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.ReflexLatencyControl();
            }
            else if (ImpConstants.ETF1ControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.ETF1Control();
            }
            else if (ImpConstants.ETF2ControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.ETF2Control();
            }
            else if (ImpConstants.ETF3ControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.ETF3Control();
            }
            else if (ImpConstants.SweptProbeToneControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.SweptProbeControl();
            }
            else if (ImpConstants.CommentControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.CommentControl();
            }
            else if (ImpConstants.EntertainmentControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.EntertainmentControl();
            }
            else if (ImpConstants.WideBandAbsorbanceControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.WideBandAbsorbanceControl();
            }
            else if (ImpConstants.WideBandTympanometryControlName == oldControl.Name)
            {
                newControl = new ImpTestUI.WBT.WideBandTympanometryControl();
            }
            else
            {
                throw new ImpTestUI.UnknownControlException(oldControl.Name);
            }
            ((ImpUIControlSetting.ControlTransferInterface)newControl).SetControlSettings((ImpUIControlSetting.ControlSettings)((ImpUIControlSetting.UIControlSettings)oldControl).xmlControl);

            return newControl;
        }

        /// <summary>
        /// OK saves first. On a failed save the dialog stays open so the user can correct the name
        /// or tests.
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            if (AttemptSave())
            { 
                DialogResult = DialogResult.OK;
                Close();
            }
        }


        /// <summary>
        /// Checks and saves currentProtocol and pushes local list changes to the holder. It returns
        /// false with a message when a check fails. The checks run in this order: the name is not
        /// empty, no other protocol (by GUID) has the name, and at least one test exists.
        /// </summary>
        bool AttemptSave()
        {
            if (testComboBox.Text.Trim().Length == 0)
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.missingNameOfProtocolQuestion,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                testComboBox.Focus();
                return false;
            }

            // The protocol's own GUID is excluded, so saving under its unchanged name is not a
            // duplicate.
            if (settingsHolder.ProtocolSettingsExistExcept(testComboBox.Text.Trim(), currentProtocol.GUID))
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.protocolByThatNameExsist,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                testComboBox.Focus();
                return false;
            }

            if (currentProtocol.TestsList.Count == 0)
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.AddTest,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // With no edits and no deletion nothing is written, yet the save counts as a success,
            // so OK still closes.
            if ((isDirty==false) && (protocolDeleted==false))
                // Nothing to do...
                return true;
            
            // Collect the display-wizard results
            foreach (PanelExport panelExport in panelExports.Where(panel => panel.Type == DisplayType.CombinedDisplay))
                displayIsDirty = true;

            // With no layouts left, the combined view is dropped and every control on each test's
            // panel is unsubscribed from SettingObserver and disposed.
            if (panelExports == null || panelExports.Count == 0)
            {
                currentProtocol.CombinedView = null;
                foreach (TestSettings ts in currentProtocol.TestsList)
                {
                    // Tests without a view or a panel are skipped by the null-conditional check.
                    if (ts.testView?.Panel != null)
                    {
                        // any panels that exist need to be 
                        // removed from the SettingsObserver
                        // need to be disposed at the same time!
                        var controlCount = ts.testView.Panel.Controls.Count;
                        // The count is read once. Disposing a WinForms control removes it from its
                        // parent, so index 0 always holds the next remaining control.
                        for (int i = 0; i < controlCount; i++)
                        {
                            var control = ts.testView.Panel.Controls[0];
                            // Controls that do not implement ISettingObserver fail the cast; the
                            // exception is swallowed and the control is still disposed.
                            try
                            {
                                SettingObserver.Instance().UnSubscribe(
                                    (ISettingObserver)control);
                            }
                            catch (InvalidCastException)
                            {}
                            control.Dispose();
                        }
                    }
                }

            }
            else if (displayIsDirty == true)
            {
                // The combined view is rebuilt from scratch. If several combined exports existed,
                // the last one would win.
                currentProtocol.CombinedView = null;
                List<int> associatedDisplays = new List<int>();
                // Combined exports set the combined view. Each single export is copied into the
                // view of every test it lists.
                foreach (PanelExport panelExport in panelExports)
                {
                    if (panelExport.Type == DisplayType.CombinedDisplay)
                    {
                        // The view object is created only on the first combined export.
                        if (currentProtocol.CombinedView == null)
                            currentProtocol.CombinedView = new TestView();

                        currentProtocol.CombinedView.Panel = panelExport.panel;
                        currentProtocol.CombinedView.DockingInfo = panelExport.dockingInfo;
                        currentProtocol.CombinedView.IsCombined = true;
                    }
                    else
                    {
                        // All tests in one export share the same panel, docking info and
                        // AssociatedTests list.
                        foreach (int i in panelExport.associatedDisplays)
                        {
                            // Collect panels already displayed...
                            associatedDisplays.Add(i);

                            // Save the display wizard settings...
                            if (currentProtocol.GetTest(i) != null)
                            {
                                // Assumes each listed test already has a testView object to fill.
                                TestView testView = currentProtocol.GetTest(i).testView;
                                testView.Panel = panelExport.panel;
                                testView.AssociatedTests = panelExport.associatedDisplays;
                                testView.DockingInfo = panelExport.dockingInfo;
                            }
                        }
                    }
                }
                
                // Only those tests, which are not displayed, need their corresponding
                // panels to be empty...
                for (int i=0; i<currentProtocol.TestsList.Count; i++)
                {
                    // With one export for tests [0, 2] in a four-test protocol, tests 1 and 3 get
                    // an empty TestView, so no earlier layout survives for them.
                    if (associatedDisplays.Contains(i) == false)
                    {
                        // Empty the panel...
                        currentProtocol.TestsList[i].testView = new TestView();
                    }
                }
                
            }
            
            // Set auto run
            int index = 0;
            // Auto-run flags are copied from the check boxes by position, which relies on the view
            // order matching TestsList.
            foreach (ListViewItem item in selectedListView.Items)
                currentProtocol.TestsList[index++].AutoRun = item.Checked;

            // A changed name is applied only when the trimmed combo text differs from the last
            // loaded name.
            if (currentProtocolName != testComboBox.Text.Trim())
            {
                // Saved protocols need confirmation. On No the old name is kept and the save goes
                // on.
                if (currentProtocol.IsNew != true)
                {
                    // Yes records the old name, so UpdateGlocalProtocolList renames the protocol
                    // in the holder too.
                    if (ImpConstants.IMPMessageBox(this, String.Format(global::ImpCommon.Properties.Resources.ChangeProtocolName
                            , currentProtocolName, testComboBox.Text.Trim()), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        oldProtocolName = currentProtocolName;
                        currentProtocolName = testComboBox.Text.Trim();
                        currentProtocol.Name = currentProtocolName;
                    }
                }
                else
                {
                    // A new protocol is not in the holder yet, so its name is simply set.
                    currentProtocolName = testComboBox.Text.Trim();
                    currentProtocol.Name = currentProtocolName;
                }

                // Refilling the combo shows the new name and reselects it through
                // currentProtocolName.
                UpdateProtocols();
            }

            // The local list must be synced to the holder before the protocol itself is saved.
            UpdateGlocalProtocolList();
            settingsHolder.SaveProtocol(currentProtocol);

            // The field is cleared directly, so OK and Apply keep their state; ApplyButton_Click
            // disables Apply itself.
            displayIsDirty = false;
            protocolDeleted = false;
            isDirty = false;
            // Export and Delete become available once a non-factory protocol has been saved.
            exportButton.Enabled = deleteButton.Enabled = (currentProtocol != null && (!currentProtocol.FactoryProtocol));
            return true;
        }


        /// <summary>
        /// Creates a protocol, either a copy of the current one or a blank one, and appends it to
        /// the local list and combo as an unsaved, writable, non-factory protocol with a new GUID.
        /// </summary>
        void newButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            
            // If there were unsaved edits and the user discards them, the helper also sets
            // currentProtocol to null, so the copy question below is skipped and a blank protocol
            // is made.
            if (CheckforChangesPromptAndReload() == false)
                return;

            testComboBox.DropDownStyle = ComboBoxStyle.DropDown;

            // The user is asked whether to copy the current protocol instead of starting empty.
            if (currentProtocol != null)
            {
                DialogResult copyAnswer = ImpConstants.IMPMessageBox(this,
                    global::ImpCommon.Properties.Resources.String_CreateCopy, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                
                // Create a copy of the existing protocol....
                if (copyAnswer == DialogResult.Yes)
                {
                    //If user wants copy then clone the protocol.
                    currentProtocol = currentProtocol.Clone();
                    // The copy's name gets a localised suffix appended, so it starts different
                    // from the original.
                    currentProtocol.Name = currentProtocol.Name + global::ImpCommon.Properties.Resources.String_Copy;

                    settingsButton.Enabled = true;
                }
                else // Create new protocol....
                {
                    // A blank protocol has no tests, so the view and layouts are cleared and
                    // Settings is disabled.
                    currentProtocol = new ProtocolSettings();

                    selectedListView.Items.Clear();
                    panelExports.Clear();
                    settingsButton.Enabled = false;
                }
            }
            else // Create new protocol....
            {
                currentProtocol = new ProtocolSettings();

                selectedListView.Items.Clear();
                panelExports.Clear();
                settingsButton.Enabled = false;
            }

            // Added to protocols and the combo at the same position (the end), which keeps combo
            // indices matching list indices.
            protocols.Add(currentProtocol);

            testComboBox.Items.Add(currentProtocol);
            testComboBox.SelectedIndex = testComboBox.Items.Count - 1;
            previousProtocolIndex = testComboBox.Items.Count - 1;
            currentProtocolName = currentProtocol.Name;
            currentProtocol.IsNew = true;
            // A fresh GUID keeps the duplicate-name check in AttemptSave from treating the copy as
            // the original.
            currentProtocol.GUID = Guid.NewGuid().ToString();

            currentProtocol.ReadOnly = false;
            currentProtocol.Region = RegionCode.NotSpecified;
            currentProtocol.FactoryProtocol = false;

            // Export and Delete stay disabled until the protocol has been saved.
            exportButton.Enabled = deleteButton.Enabled = false;
            addButton.Enabled = true;

            if (selectedListView.SelectedItems.Count > 0)
            {
                upButton.Enabled = downButton.Enabled = true;
            }
            

            // Reselects the first catalogue entry so Add works at once.
            testSelectionListView.Items[0].Selected = true;

            removeTestButton.Enabled = (selectedListView.SelectedIndices.Count > 0);

            printWizardButton.Enabled = true;
            testComboBox.Focus();
            IsDirty = true;
        }

        /// <summary>
        /// Closes with Cancel, asking first when any unsaved edit, deletion or layout change
        /// exists.
        /// </summary>
        void Cancel_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            
            // Setting the form's DialogResult closes a modal form; None keeps it open.
            if (IsDirty == true || protocolDeleted == true || displayIsDirty == true)
            {
                DialogResult cancelAnswer = ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_AreYouSureCancel, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                switch (cancelAnswer)
                {
                    // On Yes IsDirty is cleared, which also disables OK and Apply, before the
                    // dialog closes.
                    case DialogResult.Yes:
                        DialogResult = DialogResult.Cancel;
                        IsDirty = false;
                        break;
                    // On No the dialog stays open and the edits are kept.
                    case DialogResult.No:
                        DialogResult = DialogResult.None;
                        break;
                }
            }
            else
                DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Deletes the shown protocol from the local list only. The holder loses it when the next
        /// save calls UpdateGlocalProtocolList.
        /// </summary>
        void removeProtocolButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            // With empty combo text, nothing is deleted and a missing-name message is shown
            // instead.
            if (testComboBox.Text.Trim()!="")
            {
                // After removal, UpdateProtocols finds no item with the deleted name and selects
                // the first protocol.
                protocols.Remove(currentProtocol);
                
                // Repopulate the combo box...
                UpdateProtocols();

                // Do stuff like in testComboBox_SelectionChangeCommited...
                testComboBox_SelectionChangeCommitted(null, null );

                // The above call has changed things....
                if (testComboBox.SelectedIndex >= 0)
                {
                    // The protocol now at the combo's selected index is loaded into the view.
                    currentProtocol = protocols[testComboBox.SelectedIndex];
                    currentProtocolName = currentProtocol.Name;
                    LoadProtocol();
                }

                // Set the flags....
                isDirty = false;
                // Apply and OK are enabled and protocolDeleted set, so AttemptSave syncs the
                // deletion even though isDirty is false.
                buttonApply.Enabled = buttonOk.Enabled = protocolDeleted = true;
            }
            else
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.missingNameOfProtocolQuestion,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion

        /// <summary>
        /// Flips the auto-run check box of the selected test and opens its settings dialog.
        /// </summary>
        private void selectedListView_DoubleClick(object sender, EventArgs e)
        {
            System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItems = selectedListView.SelectedItems;
            if (selectedItems.Count > 0)
            {
                // Only the first selected item is used; the list allows a single selection.
                bool wasChecked = selectedItems[0].Checked;
                selectedItems[0].Checked = !wasChecked;
                settingsButton_Click(null, null);
            }
            IsDirty = true;
        }

        #region ApplyButton_Click
        /// <summary>
        /// Saves without closing. On success Apply is disabled until the next edit.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            if (AttemptSave())
            {
                buttonApply.Enabled = false;
                // Lets the caller see that a save happened even if the dialog is later cancelled.
                HasApplyBeenPressed = true;
                SetProtocolComboStyle();
            }
        }
        #endregion

        /// <summary>
        /// Switches to the protocol the user picked. When unsaved edits exist and the user refuses
        /// to discard them, the previous protocol is reselected.
        /// </summary>
        private void testComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Programmatic refills already set previousProtocolIndex, so an unchanged index means
            // nothing to load.
            if (testComboBox.SelectedIndex == previousProtocolIndex)
            {
                return;  // if the index stays the same then do not reload. This was causing double reloads.
            }

            if (isDirty)
            {
                // The chosen index is kept because discarding reloads the combo, which resets the
                // selection to the last active protocol.
                var index = testComboBox.SelectedIndex;
                if (!CheckforChangesPromptAndReload())
                {
                    // The combo goes back to the protocol whose edits are kept.
                    testComboBox.SelectedIndex = previousProtocolIndex;
                    testComboBox.Focus();
                    return;
                }
                else
                {
                    // The user's chosen protocol is reselected after the reload.
                    testComboBox.SelectedIndex = index;
                }
            }

            // The combo index is used directly on protocols.
            if (-1 < testComboBox.SelectedIndex)
            {
                currentProtocol = protocols[testComboBox.SelectedIndex];
                currentProtocolName = currentProtocol.Name;
                LoadProtocol();
            }
            previousProtocolIndex = testComboBox.SelectedIndex;
            SetProtocolComboStyle();
        }

        /// <summary>
        /// Returns true when there are no unsaved edits or the user agrees to discard them.
        /// Discarding reloads the list from the holder, sets currentProtocol to null and clears
        /// isDirty. Returns false when the user cancels.
        /// </summary>
        private bool CheckforChangesPromptAndReload()
        {
            if (isDirty)
            {
                if (ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.String_DiscardUnsavedSettings,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return false;
                }
                else
                {
                    // Reloading replaces protocols, so local additions, removals and renames since
                    // the last save are lost.
                    ReloadProtocols();
                    currentProtocol = null;

                    // Repopulate the combo box....
                    UpdateProtocols();
                    isDirty = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Exports the shown protocol to an archive chosen by the user. The user first decides
        /// whether the exported copy is read-only; the protocol's own ReadOnly flag is restored
        /// afterwards on every path.
        /// </summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            // The file name is built from the combo text with invalid file name characters
            // removed.
            string fileName = Tools.RemoveInvalidFileNameChars(testComboBox.Text);
            // The flag is saved first because it is set only for serialisation and must not stay
            // on the edited protocol.
            bool originalValueForReadOnly = currentProtocol.ReadOnly;
            String readOnlyQuestion = global::ImpCommon.Properties.Resources.CanOnly_ImportedIntoVersion + "\n\n" + global::ImpCommon.Properties.Resources.TurnInto_readOnlyQuestion;

            DialogResult exportResult = ImpConstants.IMPMessageBox(this, readOnlyQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (exportResult == System.Windows.Forms.DialogResult.Yes)
                currentProtocol.ReadOnly = true;
            else
                currentProtocol.ReadOnly = false;
            
            exportFileDialog.FileName = fileName;
            exportFileDialog.Filter = "IMP protocol (*.iaTIMP)|*.iaTIMP";
            exportFileDialog.FilterIndex = 1;
            exportFileDialog.RestoreDirectory = true;
            exportFileDialog.Tag = "ExportProtocolDialog";
            // A name that sanitises to nothing stops the export before any dialog is shown.
            if (fileName == "")
            {
                currentProtocol.ReadOnly = originalValueForReadOnly;
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_ChooseName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                testComboBox.Focus();
                return;
            }
            string protocolName = testComboBox.Text.Trim();
            exportFileDialog.FileName = testComboBox.Text.Trim();
            // Cancelling the save dialog writes nothing.
            if (exportFileDialog.ShowDialog() == DialogResult.OK)
            {
                string printTemplateString = "";

				// The lazily created print wizard supplies the protocol's print template as a
				// string.
				printTemplateString = PrintWizard.GetTemplate(currentProtocol.PrintTemplateID);

                ExportProtocol(exportFileDialog.FileName, protocolName, printTemplateString);
            }
            currentProtocol.ReadOnly = originalValueForReadOnly;

        }

        /// <summary>
        /// Writes the protocol XML, with the print template when non-empty, to a temporary .xml
        /// file beside the target. It zips that file with any media referenced by ETF and pause
        /// tests into fileName, then deletes the temporary XML.
        /// </summary>
        private void ExportProtocol(string fileName, string protocolName, string printTemplateString)
        {
            // The root element name must match the one ImportProtocol creates for loading.
            XmlDocument doc = XmlHelper.CreateDocument("ImpedanceExportImportDocument");
            XmlElement root = doc.FirstChild as XmlElement;
            
            XmlElement node = XmlHelper.AddElement(root, "Protocol");

            // The protocol object's name is overwritten with the given name before it is
            // serialised.
            currentProtocol.Name = protocolName;
            currentProtocol.SaveToXML(node);


			// The template is stored inside the Protocol element, where ImportProtocol looks for
			// it.
			if (printTemplateString != "")
			{
				XmlHelper.AddElement(node, "PrintTemplate", printTemplateString);
			}

            // Drops the last seven characters, the length of ".iaTIMP". For example,
            // "C:\out\Screen.iaTIMP" gives the temporary file "C:\out\Screen.xml".
            string xmlFileName = fileName.Remove(fileName.Length - 7, 7);
            xmlFileName = xmlFileName + ".xml";
            // A failed XML write is reported as a warning, and zipping still runs afterwards.
            try
            {
                doc.Save(xmlFileName);
            }
            catch (Exception ex)
            {
				MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.String_ExportError + Environment.NewLine + ex.Message, MessagePriority.WarningMessage, null);
			}

            // The XML file goes first, followed by any media paths found below.
            List<String> zipFiles = new List<string>();
            zipFiles.Add(xmlFileName);

            //find any extra files to zip
            foreach (TestSettings ts in currentProtocol.TestsList)
            {
                // ETF1 can carry two instruction media files, while ETF2, ETF3 and pause tests
                // carry one each. Empty paths are skipped.
                switch (ts.Testtype)
                {
                    case TestType.ETF1:
                        if (((ETF1Settings)ts).PauseSettingsInstruction1.MediaPath != "")
                        {
                            zipFiles.Add(((ETF1Settings)ts).PauseSettingsInstruction1.MediaPath);
                        }
                        if (((ETF1Settings)ts).PauseSettingsInstruction2.MediaPath != "")
                        {
                            zipFiles.Add(((ETF1Settings)ts).PauseSettingsInstruction2.MediaPath);
                        }
                        break;
                    case TestType.ETF2:
                        if (((ETF2Settings)ts).PauseSettings.MediaPath != "")
                        {
                            zipFiles.Add(((ETF2Settings)ts).PauseSettings.MediaPath);
                        }
                        break;
                    case TestType.ETF3:
                        if (((ETF3Settings)ts).PauseSettings.MediaPath != "")
                        {
                            zipFiles.Add(((ETF3Settings)ts).PauseSettings.MediaPath);
                        }
                        break;
                    case TestType.PauseMessage:
                        if (((PauseSettings)ts).MediaPath != "")
                        {
                            zipFiles.Add(((PauseSettings)ts).MediaPath);
                        }
                        break;
                }
            }
            //now zip
            ZipUtil.ZipFiles(zipFiles, fileName);


            // The temporary XML is deleted once it has been zipped.
            if (File.Exists(xmlFileName))
            {
                File.Delete(xmlFileName);
            }

        }

        /// <summary>
        /// Imports a protocol archive. It asks before discarding unsaved edits, checks the
        /// extension, unpacks it with ImportProtocol, then adds the result to the local list and
        /// selects it, unsaved and marked dirty.
        /// </summary>
        private void importButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            // Import replaces the view, so unsaved edits must be discarded or the import is
            // cancelled.
            if (CheckforChangesPromptAndReload() == false)
                return;

            // The dialog shows only protocol archives and requires the chosen file to exist.
            importFileDialog.FileName = "*.iaTIMP";
            importFileDialog.Filter = "IMP protocol (*.iaTIMP)|*.iaTIMP";
            importFileDialog.FilterIndex = 1;
            importFileDialog.RestoreDirectory = true;
            importFileDialog.Multiselect = false;
            importFileDialog.CheckFileExists = true;
            importFileDialog.Tag = "ImportProtocolDialog";
            if (importFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = importFileDialog.FileName;
                // A path with no dot after its first character has no usable extension and is
                // rejected.
                if (fileName.LastIndexOf(".") > 0)
                {
                    // The check ignores case: "Test.IATIMP" becomes ".iatimp" and passes.
                    if (fileName.ToLower().Substring(fileName.LastIndexOf(".")) != ".iatimp")
                    {
                        ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.InvalidTitanProtocolFile, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.InvalidTitanProtocolFile, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Any failure in unpacking or loading is shown in a message box, and the local
                // list stays unchanged.
                try
                {
                    //it returns Printsettings as string
                    string printDefNode = ImportProtocol(fileName);

					// If this is a read only file only import it if a new profile name was created
					if(importSettings.ReadOnly && settingsHolder.ProtocolSettingsExist(importSettings.Name))
					{
						// Show message box that indicates protocol cannot be imported.
						ImpConstants.IMPMessageBox(this, String.Format(global::ImpCommon.Properties.Resources.String_ImportReadOnly, importSettings.Name),
							                               MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						// A read-only protocol whose name already exists is refused, since it
						// could not be renamed afterwards.
						return;
					}
					
					// The imported protocol becomes current. The UpdateProtocols call below
					// selects it by name.
					protocols.Add(importSettings);
                    currentProtocol = importSettings;
                    currentProtocolName = currentProtocol.Name;
                    // Repopulate the combo box....
                    UpdateProtocols();
                    // LoadProtocol builds the view and button states for the imported protocol.
                    LoadProtocol();
                    // A template found in the archive is added to the print wizard and tied to
                    // this protocol.
                    if (printDefNode != "")
					{
						PrintWizard.AddTemplate(printDefNode);
						PrintWizard.TemplateId = currentProtocol.PrintTemplateID;
                    }
				    testComboBox.Focus();

                    // Marking the dialog dirty means the import is kept only after OK or Apply.
                    IsDirty = true;
                }
                catch (Exception ex)
                {
                    // The exception message is added after the localised text.
                    string msg = global::ImpCommon.Properties.Resources.CannotLoadTheProtocol + " Error:" + ex.Message;
                    ImpConstants.IMPMessageBox(this, msg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

		/// <summary>
		/// Unpacks a protocol archive. It returns the print template text, or an empty string when
		/// there is none. It also sets importSettings to the loaded protocol, with IsNew set and a
		/// fresh GUID. Media files move to a per-protocol folder under ImportImages, and the media
		/// paths in the tests are rewritten to point there. A missing file returns an empty string
		/// and leaves importSettings unchanged.
		/// </summary>
		public string ImportProtocol(string protocolPath)
		{
			//executed only if atleast one Protocol file is there
			string printDefinitionNode = "";
			// Both the extraction folder and the images folder sit under the suite data path.
			string appDir = ImpCommon.ImpDefaultValues.SuiteDataPath;
			// All work happens only when the archive exists.
			if (File.Exists(protocolPath))
			{
				// Base path for media that goes along with certain tests
				string titanImages = appDir + "ImportImages";
				
				// Temp directory for extracting the zip file to (images/protocols)
				// There may be more than one file
				string titanProtocolExtractDir = appDir + @"Import\";

				// Files left from an earlier import are deleted first, so the .xml search finds
				// this archive's file.
				if (!Directory.Exists(titanProtocolExtractDir))
				{
					Directory.CreateDirectory(titanProtocolExtractDir);
				}
				else //remove all files if there.  
				{
					// Only top-level files are listed and deleted.
					String[] oldFiles = Directory.GetFiles(titanProtocolExtractDir);
					foreach (string name in oldFiles)
					{
						File.Delete(name);
					}
				}

				//unzip the protocol file
				ZipUtil.UnZipFile(protocolPath, titanProtocolExtractDir);

				//determine the xml file name
				string fileName = "";
				// The first extracted file ending in ".xml" is taken as the protocol document.
				String[] extractedFiles = Directory.GetFiles(titanProtocolExtractDir);
				foreach (string name in extractedFiles)
				{
					if (name.EndsWith(".xml"))
					{
						fileName = name;
						break;
					}
				}
				//get the settings from xml 
				XmlDocument doc = XmlHelper.CreateDocument("ImpedanceExportImportDocument");
				// If no .xml file was extracted, fileName stays empty and Load throws, which
				// importButton_Click reports.
				doc.Load(fileName);

				// Every Protocol element replaces importSettings, so the last one in the document
				// wins.
				foreach (XmlNode childNode in doc.DocumentElement.ChildNodes)
				{
					if (childNode.Name == "Protocol")
					{
						// The imported protocol gets a new GUID, so it never takes the identity of
						// an existing protocol.
						importSettings = new ProtocolSettings();
						importSettings.LoadFromXML(childNode as XmlElement);
						importSettings.IsNew = true;
						importSettings.GUID = Guid.NewGuid().ToString();
					}
				}

				// The template is looked for beneath doc.FirstChild.FirstChild; ExportProtocol
				// writes it inside the Protocol element.
				XmlElement printDefnElement = XmlHelper.SelectSingleNode(doc.FirstChild.FirstChild as XmlElement, "PrintTemplate");
				if (printDefnElement != null) //may not be there
				{
					printDefinitionNode = printDefnElement.InnerText;
				}

				// Full path for media that goes along with the certain tests
				string protocolDir = titanImages + @"\" + importSettings.Name;
				// A protocol name with segments such as ".." that would resolve outside
				// ImportImages is rejected with InvalidDataException before any folder is created.
				if (!IsInsideFolder(titanImages, protocolDir))
				{
					throw new InvalidDataException("Invalid protocol name: " + importSettings.Name);
				}
				// Each imported protocol gets a folder named after it.
				if (!Directory.Exists(protocolDir))
				{
					Directory.CreateDirectory(protocolDir);
				}
				else
				{
					//directory already exists - this should never happen;
					Directory.CreateDirectory(protocolDir + "1");
					// If the folder already exists, "1" is appended, so "ImportImages\Screen"
					// becomes "ImportImages\Screen1". Only one such attempt is made.
					protocolDir = protocolDir + "1";
				}

                //Move files to images directory
				String[] filesToMove = Directory.GetFiles(titanProtocolExtractDir);
				// Every extracted file, the XML included, moves into the protocol folder. A file
				// whose target already exists is deleted instead.
				foreach (string file in filesToMove)
				{
					// The part of the path from the last backslash onward keeps only the file
					// name; "Import\clip.avi" gives protocolDir + "\clip.avi".
					string newPath = protocolDir + file.Substring(file.LastIndexOf(@"\"));
					// An existing file with the same name is kept, and the extracted copy is
					// dropped.
					if (!File.Exists(newPath))
					{
						File.Move(file, newPath);
					}
					else
					{
						File.Delete(file);
					}

				}
				//remove import directory
				Directory.Delete(titanProtocolExtractDir);

				//reset media paths in testSettings
				string oldMediaPath = "";
				string oldMediaPath2 = "";
				string newMediaPath = "";
				// Each media path is rebased onto protocolDir with its file name kept;
				// "C:\media\clip.avi" becomes protocolDir + "\clip.avi". Empty paths stay empty.
				foreach (TestSettings ts in importSettings.TestsList)
				{
					switch (ts.Testtype)
					{
						// ETF1 has two instruction media paths, and each is rebased on its own.
						case TestType.ETF1:
							ETF1Settings etf1 = ((ETF1Settings)ts);
							oldMediaPath = etf1.PauseSettingsInstruction1.MediaPath;
							oldMediaPath2 = etf1.PauseSettingsInstruction2.MediaPath;
							if (oldMediaPath != "")
							{
								newMediaPath = protocolDir + oldMediaPath.Substring(oldMediaPath.LastIndexOf(@"\"));
								etf1.PauseSettingsInstruction1.MediaPath = newMediaPath;
							}
							if (oldMediaPath2 != "")
							{
								string newMediaPath2 = protocolDir + oldMediaPath2.Substring(oldMediaPath2.LastIndexOf(@"\"));
								etf1.PauseSettingsInstruction2.MediaPath = newMediaPath2;
							}
							break;
						case TestType.ETF2:
							ETF2Settings etf2 = ((ETF2Settings)ts);
							oldMediaPath = etf2.PauseSettings.MediaPath;
                            if (oldMediaPath != "")
                            {
								newMediaPath = protocolDir + oldMediaPath.Substring(oldMediaPath.LastIndexOf(@"\"));
								etf2.PauseSettings.MediaPath = newMediaPath;
                            }
							break;
						case TestType.ETF3:
							ETF3Settings etf3 = ((ETF3Settings)ts);
							oldMediaPath = etf3.PauseSettings.MediaPath;
							if (oldMediaPath != "")
							{
								newMediaPath = protocolDir + oldMediaPath.Substring(oldMediaPath.LastIndexOf(@"\"));
								etf3.PauseSettings.MediaPath = newMediaPath;
							}

							break;

						// Pause tests hold their media path directly on the settings object.
						case TestType.PauseMessage:
							oldMediaPath = ((PauseSettings)ts).MediaPath;
							if (oldMediaPath != "")
							{
								newMediaPath = protocolDir + oldMediaPath.Substring(oldMediaPath.LastIndexOf(@"\"));
								((PauseSettings)ts).MediaPath = newMediaPath;
							}
							break;
					}

				}
			}
			// An empty return tells importButton_Click there is no print template to add.
			return printDefinitionNode;
		}

		/// <summary>
		/// Returns true when path resolves inside baseDir. Both paths are made absolute and
		/// compared without regard to case.
		/// </summary>
		private static bool IsInsideFolder(string baseDir, string path)
		{
			// The base is given exactly one trailing separator, so "D:\Data\ImportImages\" does
			// not match a sibling such as "D:\Data\ImportImagesX".
			string baseFull = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			// GetFullPath resolves ".." segments, so "D:\Data\ImportImages\..\Other" becomes
			// "D:\Data\Other" and fails the check.
			string pathFull = Path.GetFullPath(path);
			return pathFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Runs the print wizard in custom mode on the protocol's template and stores whichever
		/// template ID the wizard ends with.
		/// </summary>
		private void printWizardButton_Click(object sender, EventArgs e)
		{
			if (e != null && e.GetType() == typeof(MouseEventArgs))
				if (((MouseEventArgs)e).Button != MouseButtons.Left)
					return;

			// The wizard starts on the protocol's current template.
			PrintWizard.TemplateId = currentProtocol.PrintTemplateID;
			PrintWizard.Print(PrintMode.TitanCustom);
			// Reading the ID back keeps a template chosen in the wizard.
			currentProtocol.PrintTemplateID = PrintWizard.TemplateId;
			IsDirty = true;
		}

		/// <summary>
		/// Wired to the combo's KeyUp event by the designer; it does nothing.
		/// </summary>
		private void testComboBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Add is enabled only for writable, non-factory protocols while at least one catalogue
        /// entry is selected.
        /// </summary>
        private void testSelectionListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enable = false;
            if (currentProtocol != null)
            {
                // With currentProtocol null the button stays disabled.
                enable = !currentProtocol.FactoryProtocol &&
                         !currentProtocol.ReadOnly && 
                         testSelectionListView.SelectedItems.Count > 0;
            }
            addButton.Enabled = enable;
        }

        /// <summary>
        /// Remove, Up and Down follow the same writable, non-factory and has-selection rule as Add.
        /// </summary>
        private void selectedListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enable = false;
            if (currentProtocol != null)
            {
                enable = !currentProtocol.FactoryProtocol && !currentProtocol.ReadOnly && selectedListView.SelectedItems.Count > 0;
            }
            removeTestButton.Enabled =
                            upButton.Enabled =
                            downButton.Enabled = 
                            enable;
            // Settings needs only a non-empty list, so it stays usable on factory and read-only
            // protocols, where the settings dialog opens read-only if the protocol is read-only.
            settingsButton.Enabled = selectedListView.Items.Count > 0;
        }

        /// <summary>
        /// Typing a name that differs from the loaded one marks the dialog dirty, which enables
        /// Apply and OK.
        /// </summary>
        private void testComboBox_TextUpdate(object sender, EventArgs e)
        {
            // Both sides are trimmed, so adding spaces alone does not count as a change.
            if(testComboBox.Text.Trim()!=currentProtocolName.Trim())
            {
                IsDirty = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer-created components are disposed only on an explicit dispose, not during
            // finalisation.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base form then releases its own resources.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolSetupDialog));
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.buttonOk = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.groupBoxAvailableTests = new ZALNERO.Common.UI.GroupBox();
            this.testSelectionListView = new ZALNERO.Common.UI.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.importButton = new ZALNERO.Common.UI.Button();
            this.exportButton = new ZALNERO.Common.UI.Button();
            this.labelSelectedProtocol = new ZALNERO.Common.UI.Label();
            this.newButton = new ZALNERO.Common.UI.Button();
            this.deleteButton = new ZALNERO.Common.UI.Button();
            this.testComboBox = new ZALNERO.Common.UI.ComboBox();
            this.settingsButton = new ZALNERO.Common.UI.Button();
            this.removeTestButton = new ZALNERO.Common.UI.Button();
            this.selectedListView = new ZALNERO.Common.UI.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxSelectedTests = new ZALNERO.Common.UI.GroupBox();
            this.printWizardButton = new ZALNERO.Common.UI.Button();
            this.downButton = new ZALNERO.Common.UI.Button();
            this.upButton = new ZALNERO.Common.UI.Button();
            this.displayWizardButton = new ZALNERO.Common.UI.Button();
            this.groupBoxProtocols = new ZALNERO.Common.UI.GroupBox();
            this.addButton = new ZALNERO.Common.UI.Button();
            this.buttonApply = new ZALNERO.Common.UI.Button();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.importFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxAvailableTests.SuspendLayout();
            this.groupBoxSelectedTests.SuspendLayout();
            this.groupBoxProtocols.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.OK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // groupBoxAvailableTests
            // 
            this.groupBoxAvailableTests.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBoxAvailableTests.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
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
            this.imageList1.Images.SetKeyName(0, "tymp16.ico");
            this.imageList1.Images.SetKeyName(1, "Decay16.ico");
            this.imageList1.Images.SetKeyName(2, "ETF17.ico");
            this.imageList1.Images.SetKeyName(3, "ETF316.ico");
            this.imageList1.Images.SetKeyName(4, "ETF216.ico");
            this.imageList1.Images.SetKeyName(5, "Latency16.ico");
            this.imageList1.Images.SetKeyName(6, "Pause16.ico");
            this.imageList1.Images.SetKeyName(7, "Reflex16.ico");
            this.imageList1.Images.SetKeyName(8, "Swept16.ico");
            this.imageList1.Images.SetKeyName(9, "WBT16.ico");
            this.imageList1.Images.SetKeyName(10, "WBA16.ico");
            this.imageList1.Images.SetKeyName(11, "3D16.ico");
            this.imageList1.Images.SetKeyName(12, "WBT316.ico");
            this.imageList1.Images.SetKeyName(13, "eSRT.ico");
            // 
            // importButton
            // 
            this.importButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // exportButton
            // 
            this.exportButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.Name = "exportButton";
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // labelSelectedProtocol
            // 
            this.labelSelectedProtocol.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSelectedProtocol.BorderWidth = 1F;
            resources.ApplyResources(this.labelSelectedProtocol, "labelSelectedProtocol");
            this.labelSelectedProtocol.Name = "labelSelectedProtocol";
            this.labelSelectedProtocol.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSelectedProtocol.SubIndicatorItem01 = true;
            this.labelSelectedProtocol.SubText = "";
            this.labelSelectedProtocol.SubTextColor = System.Drawing.Color.DarkGray;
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
            // testComboBox
            // 
            this.testComboBox.AllowDrop = true;
            this.testComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.testComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.testComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(this.testComboBox, "testComboBox");
            this.testComboBox.Name = "testComboBox";
            this.testComboBox.SelectionChangeCommitted += new System.EventHandler(this.testComboBox_SelectionChangeCommitted);
            this.testComboBox.TextUpdate += new System.EventHandler(this.testComboBox_TextUpdate);
            this.testComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.testComboBox_KeyUp);
            // 
            // settingsButton
            // 
            this.settingsButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.settingsButton, "settingsButton");
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // removeTestButton
            // 
            this.removeTestButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.removeTestButton, "removeTestButton");
            this.removeTestButton.Name = "removeTestButton";
            this.removeTestButton.Click += new System.EventHandler(this.removeTestButton_Click);
            // 
            // selectedListView
            // 
            resources.ApplyResources(this.selectedListView, "selectedListView");
            this.selectedListView.AllowColumnReorder = true;
            this.selectedListView.AllowDrop = true;
            this.selectedListView.AutoArrange = false;
            this.selectedListView.CheckBoxes = true;
            this.selectedListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.selectedListView.FullRowSelect = true;
            this.selectedListView.HideSelection = false;
            this.selectedListView.LargeImageList = this.imageList1;
            this.selectedListView.MultiSelect = false;
            this.selectedListView.Name = "selectedListView";
            this.selectedListView.ShowGroups = false;
            this.selectedListView.SmallImageList = this.imageList1;
            this.selectedListView.TileSize = new System.Drawing.Size(250, 22);
            this.selectedListView.UseCompatibleStateImageBehavior = false;
            this.selectedListView.SelectedIndexChanged += new System.EventHandler(this.selectedListView_SelectedIndexChanged);
            this.selectedListView.DoubleClick += new System.EventHandler(this.selectedListView_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // groupBoxSelectedTests
            // 
            this.groupBoxSelectedTests.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBoxSelectedTests.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxSelectedTests.Controls.Add(this.printWizardButton);
            this.groupBoxSelectedTests.Controls.Add(this.downButton);
            this.groupBoxSelectedTests.Controls.Add(this.upButton);
            this.groupBoxSelectedTests.Controls.Add(this.displayWizardButton);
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
            // displayWizardButton
            // 
            this.displayWizardButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.displayWizardButton, "displayWizardButton");
            this.displayWizardButton.Name = "displayWizardButton";
            this.displayWizardButton.Click += new System.EventHandler(this.displayWizardButton_Click);
            // 
            // groupBoxProtocols
            // 
            this.groupBoxProtocols.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBoxProtocols.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxProtocols.Controls.Add(this.addButton);
            this.groupBoxProtocols.Controls.Add(this.labelSelectedProtocol);
            this.groupBoxProtocols.Controls.Add(this.groupBoxSelectedTests);
            this.groupBoxProtocols.Controls.Add(this.importButton);
            this.groupBoxProtocols.Controls.Add(this.groupBoxAvailableTests);
            this.groupBoxProtocols.Controls.Add(this.testComboBox);
            this.groupBoxProtocols.Controls.Add(this.exportButton);
            this.groupBoxProtocols.Controls.Add(this.newButton);
            this.groupBoxProtocols.Controls.Add(this.deleteButton);
            resources.ApplyResources(this.groupBoxProtocols, "groupBoxProtocols");
            this.groupBoxProtocols.MakeRoomForImage = false;
            this.groupBoxProtocols.Name = "groupBoxProtocols";
            this.groupBoxProtocols.TabStop = false;
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.addButton.Name = "addButton";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // importFileDialog
            // 
            this.importFileDialog.FileName = "openFileDialog1";
            // 
            // ProtocolSetupDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBoxProtocols);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProtocolSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.TestProtocolDesignerDialog_Load);
            this.groupBoxAvailableTests.ResumeLayout(false);
            this.groupBoxSelectedTests.ResumeLayout(false);
            this.groupBoxProtocols.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

	}
}
