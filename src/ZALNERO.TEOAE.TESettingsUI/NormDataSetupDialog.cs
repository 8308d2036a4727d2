/*
 * Lets the user edit the normative data sheets held by the TestManager: a combo box picks a sheet,
 * the list view shows its lines grouped by category, and the text boxes in panel1 edit one line at
 * a time. selectedCollection is the state every handler shares; choosing a sheet loads its
 * stimulus level and notes, refills the list and sets the buttons through DisplayLogic. Sheets can
 * be created, imported from a chosen file or dropped onto the list, exported or dragged out as
 * XML, and removed together with their file. Edits only set IsDirty; files are written by Save,
 * which OK always calls and Cancel or Export call after asking, and Save writes every collection,
 * not just the selected one.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.Common.Data.Model;
using System.Globalization;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.UI;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;
using TECommonResources = ZALNERO.TEOAE.TECommon.Properties.Resources;
using CommonUIResources = ZALNERO.Common.UI.Properties.Resources;

namespace ZALNERO.TEOAE.TESettingsUI
{
    public partial class NormDataSetupDialog : GradientForm
    {
        /// <summary>
        /// Set by edits, imports, drops and deletes, and cleared only by Save; Cancel and Export
        /// read it to decide whether to offer saving.
        /// </summary>
        public bool IsDirty { get; set; }
        /// <summary>
        /// When true, drags into and out of the list view are refused; the dialog never sets it to
        /// true itself.
        /// </summary>
        public bool ReadonlyMode { get; set; }
        /// <summary>
        /// Folder, ending in a backslash, under which new, imported and dropped sheets get their
        /// file paths.
        /// </summary>
        public string DataPath { get; set; }

        /// <summary>
        /// Owns the sheet list; its NormDataCollections order must match the combo box items,
        /// because comboBoxDataSheet_SelectedIndexChanged and buttonRemove_Click use the combo
        /// index to reach the collection.
        /// </summary>
        private readonly TestManager testManager;
        /// <summary>
        /// The sheet being edited, or null when none; LoadCommonData, DisplayLogic, SetData and the
        /// export handler rely on it being set.
        /// </summary>
        private TENormDataCollection selectedCollection;
        /// <summary>
        /// Write-only switch for the buttons that need a loaded sheet; Import and New are not
        /// included, so a sheet can still be created or imported when none is loaded.
        /// </summary>
        private bool NormDataLoaded
        {
            set
            {
                buttonRemove.Enabled = value;
                buttonExport.Enabled = value;
                buttonClear.Enabled = value;
                buttonAddSave.Enabled = value;
                buttonDelete.Enabled = value;
                buttonOK.Enabled = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NormDataSetupDialog"/> class.
        /// </summary>
        /// <param name="testManager">The test manager.</param>
        /// <param name="configuration">Configuration.</param>
        public NormDataSetupDialog(TestManager testManager, IConfiguration configuration)
        {
            this.testManager = testManager;
            // InitializeComponent must run before UpdateResources and the NormDataLoaded setter,
            // since both touch the controls it creates.
            this.InitializeComponent();
            this.UpdateResources();
            NormDataLoaded = false;
            // For example, a SettingsPath of C:\Settings gives C:\Settings\TEOAE\NormData\.
            DataPath = configuration.SettingsPath + @"\TEOAE\NormData\";
            IsDirty = false;
            ReadonlyMode = false;
            // The sheet returned for an empty key is the initial selection; it is found in the
            // combo box by Guid rather than by reference.
            selectedCollection = (TENormDataCollection)testManager.GetNormData("");
            // Stays -1 if no collection matches or nothing was returned, which leaves the combo
            // unselected and the sheet buttons disabled.
            var index = -1;
            foreach (var collection in testManager.NormDataCollections)
            {
                var i = comboBoxDataSheet.Items.Add(collection.Name);
                if (selectedCollection != null && selectedCollection.Guid == collection.Guid)
                {
                    index = i;
                }
            }

            // Setting a non-negative index raises SelectedIndexChanged, which fills the list view
            // before the groups below exist, so FindGroup returns null at this point; the Load
            // handler fills the list again once the groups are in place.
            comboBoxDataSheet.SelectedIndex = index;
            if (index != -1)
            {
                NormDataLoaded = true;
            }

            // The resource manager is registered before the wrappers are created and their
            // ToString text is used as group headers below.
            EnumWrapper<NormCategory>.SetResourceManager(TECommonResources.ResourceManager);
            var item = new EnumWrapper<NormCategory>(NormCategory.Male);
            comboBoxGroups.Items.Add(item);
            item = new EnumWrapper<NormCategory>(NormCategory.Female);
            comboBoxGroups.Items.Add(item);
            item = new EnumWrapper<NormCategory>(NormCategory.Neonates);
            comboBoxGroups.Items.Add(item);

            // One group per category, tagged with the same wrapper object, so FindGroup can match
            // a line's category by the wrapper's Value; only these three categories can be found,
            // and any other yields a null group.
            foreach (var obj in comboBoxGroups.Items)
            {
                var lvg = new ListViewGroup(obj.ToString()) { Tag = obj };
                listViewNormDataList.Groups.Add(lvg);
            }

            listViewNormDataList.ListViewItemSorter = new ListViewItemComparer();
        }

        /// <summary>
        /// Replaces the control texts with resource strings at run time; each label and the column
        /// header for the same value use the same string, so they read alike.
        /// </summary>
        private void UpdateResources()
        {
            Text = SuiteResources.NormDataSetupDialogHeader;
            buttonAddSave.Text = SuiteResources.ButtonAddSlashSave;
            buttonCancel.Text = CommonUIResources.Cancel;
            buttonClear.Text = SuiteResources.ButtonClear;
            buttonDelete.Text = SuiteResources.ButtonDelete;
            buttonExport.Text = SuiteResources.ButtonExport;
            buttonImport.Text = SuiteResources.ButtonImport;
            buttonNewSheet.Text = SuiteResources.ButtonNew;
            buttonOK.Text = CommonUIResources.Ok;
            buttonRemove.Text = SuiteResources.ButtonRemove;
            checkBoxReadonly.Text = SuiteResources.Readonly;
            columnHeaderFrequency.Text = TECommonResources.CFHz;
            columnHeaderMean.Text = SuiteResources.MeanStatistics;
            columnHeaderP1.Text = SuiteResources.P1;
            columnHeaderP10.Text = SuiteResources.P10;
            columnHeaderP5.Text = SuiteResources.P5;
            columnHeaderP50.Text = SuiteResources.P50;
            columnHeaderP90.Text = SuiteResources.P90;
            columnHeaderP95.Text = SuiteResources.P95;
            columnHeaderP99.Text = SuiteResources.P99;
            columnHeaderStdv.Text = SuiteResources.StandardDeviationStatisticsAbbreviated;
            label2.Text = SuiteResources.StimulusLevel;
            label3.Text = TECommonResources.NotesRegardingRecordingConditions;
            labelAddToRow.Text = SuiteResources.LabelAddRowToNormDataCategory;
            labelHz.Text = TECommonResources.CFHz;
            labelMean.Text = SuiteResources.MeanStatistics;
            labelP1.Text = SuiteResources.P1;
            labelP10.Text = SuiteResources.P10;
            labelP5.Text = SuiteResources.P5;
            labelP50.Text = SuiteResources.P50;
            labelP90.Text = SuiteResources.P90;
            labelP95.Text = SuiteResources.P95;
            labelP99.Text = SuiteResources.P99;
            labelSelectDataSheet.Text = SuiteResources.LabelSelectDataSheet;
            labelStdv.Text = SuiteResources.StandardDeviationStatisticsAbbreviated;
            tabPageNormData.Text = TECommonResources.TeoaeNormData;
        }

        /// <summary>
        /// Handles the Load event of the NormDataSetupDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void NormDataSetupDialog_Load(object sender, EventArgs e)
        {
            // With no sheets or no selection there is nothing to show, and the buttons stay
            // disabled as the constructor left them.
            if (comboBoxDataSheet.Items.Count <= 0 || comboBoxDataSheet.SelectedIndex == -1)
            {
                return;
            }

            // Fetches the default sheet again and refills the list, this time with the category
            // groups present.
            selectedCollection = (TENormDataCollection)testManager.GetNormData("");
            LoadCommonData();
            AddItemsToListView(selectedCollection);
            DisplayLogic();
        }

        /// <summary>
        /// Rebuilds the combo after the collection list has changed and reselects
        /// selectedCollection by Guid; clearing the items and setting the index raise
        /// SelectedIndexChanged, which reloads selectedCollection from the list at that index and
        /// refreshes the fields and the list view.
        /// </summary>
        private void LoadNormDataList()
        {
            var index = -1;
            comboBoxDataSheet.Items.Clear();
            foreach (var collection in testManager.NormDataCollections)
            {
                var i = comboBoxDataSheet.Items.Add(collection.Name);
                if (selectedCollection != null && selectedCollection.Guid == collection.Guid)
                {
                    index = i;
                }
            }

            comboBoxDataSheet.SelectedIndex = index;
            // A selected sheet that is no longer in the list disables the sheet buttons.
            NormDataLoaded = index != -1;
        }

        /// <summary>
        /// Handles the CheckStateChanged event of the checkBoxReadonly control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxReadonly_CheckStateChanged(object sender, EventArgs e)
        {
            // DisplayLogic sets Checked, which re-enters this handler; the handler writes the same
            // value back and calls DisplayLogic once more, and because Checked then no longer
            // changes the cycle stops.
            if (selectedCollection == null)
            {
                return;
            }

            selectedCollection.Readonly = checkBoxReadonly.Checked;
            DisplayLogic();
        }

        private void Collections_DragOver(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, and they are shown as a copy.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop) || ReadonlyMode)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.Copy;
        }

        private void Collections_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (selectedCollection == null || ReadonlyMode)
            {
                return;
            }

            // The whole selected sheet, not only the dragged line, is written to the temp folder
            // as <Name>.xml and offered as a file drop; for example a sheet named Adults becomes
            // Adults.xml in the temp path.
            var name = selectedCollection.Name;
            var path = Path.GetTempPath() + name + ".xml";
            selectedCollection.Save(path);
            DoDragDrop(new DataObject(DataFormats.FileDrop, new[] { path }), DragDropEffects.Move);
        }

        private void Collections_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }

            if (ReadonlyMode)
            {
                return;
            }

            // Each dropped file is loaded on its own; a null result is skipped, and a sheet whose
            // Guid is already loaded is ignored without a message.
            foreach (var fileName in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                var collection = TENormDataCollection.Load(fileName);
                if (collection != null)
                {
                    // The loop keeps scanning after a match; the flag only records that some
                    // loaded sheet has the same Guid.
                    var alreadContained = false;
                    foreach (var tempCollection in testManager.NormDataCollections)
                    {
                        if (tempCollection.Guid == collection.Guid)
                        {
                            alreadContained = true;
                        }
                    }

                    if (!alreadContained)
                    {
                        testManager.NormDataCollections.Add(collection);
                        // The new sheet is given a path under DataPath named <Guid>.xml, so a
                        // later Save writes there and not back to the dropped file.
                        collection.FilePath = DataPath + collection.Guid + ".xml";
                        IsDirty = true;
                        selectedCollection = collection;
                        // Selects the dropped sheet; IsDirty is set only when a sheet is actually
                        // added.
                        LoadNormDataList();
                        LoadCommonData();
                        AddItemsToListView(selectedCollection);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the NormDataSetupDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void NormDataSetupDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+Home shows or hides the read-only check box; KeyPreview is on, so the form
            // receives the key before the focused control does.
            if (e.Alt && e.KeyCode == Keys.Home)
            {
                checkBoxReadonly.Visible = !checkBoxReadonly.Visible;
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonClear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Clicks carrying MouseEventArgs for any button other than the left are ignored;
            // keyboard clicks arrive with plain EventArgs and pass, as do direct calls with a null
            // argument.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            ClearData();
            // If a row was selected, clearing the selection raises SelectedIndexChanged, which
            // calls ClearData again.
            listViewNormDataList.SelectedItems.Clear();
        }

        /// <summary>
        /// Handles the Click event of the buttonDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // MultiSelect is off, so this only rules out an empty selection.
            if (listViewNormDataList.SelectedIndices.Count != 1)
            {
                return;
            }

            // The row's Tag is the TENormDataLine; it is removed from both the sheet and the list
            // so the two stay in step.
            var item = listViewNormDataList.Items[listViewNormDataList.SelectedIndices[0]];
            var line = (TENormDataLine)item.Tag;
            selectedCollection.Items.Remove(line);
            listViewNormDataList.Items.Remove(item);
            IsDirty = true;
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            if (IsDirty)
            {
                // Choosing Cancel here skips saving but still continues to export the in-memory
                // sheet, unsaved edits included.
                if (TEMessageBox.Show(this, TECommonResources.String_SaveChanges, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    Save();
                }
            }

            // Starts in DataPath and suggests the sheet name; AddExtension appends .xml when the
            // user types a name without one.
            var dlg = new SaveFileDialog
            {
                DefaultExt = ".xml",
                Filter = @"xml file|*.xml",
                CheckPathExists = true,
                AddExtension = true,
                InitialDirectory = DataPath,
                FileName = selectedCollection.Name,
                Tag = "ExportNormsDialog",
                Title = SuiteResources.Save_as
            };

            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            selectedCollection.Save(dlg.FileName);
            TEMessageBox.Show(this, TECommonResources.String_FileExported + " " + dlg.FileName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Handles the Click event of the buttonImport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // No Filter is set, so any file can be picked; whether it is usable depends on what
            // TENormDataCollection.Load returns.
            var dlg = new OpenFileDialog
            {
                DefaultExt = ".xml",
                AddExtension = false,
                Multiselect = false,
                Tag = "ImportNormsDialog",
                Title = SuiteResources.Open
            };

            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // The disclaimer must be accepted before the file is read; declining returns with
            // nothing changed.
            var disclaimer = new Disclaimer(SuiteResources.NormDataDisclaimer);
            if (disclaimer.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            var collection = TENormDataCollection.Load(dlg.FileName);
            if (collection != null)
            {
                bool alreadContained = false;
                foreach (var tempCollection in testManager.NormDataCollections)
                {
                    if (tempCollection.Guid == collection.Guid)
                    {
                        alreadContained = true;
                    }
                }

                // A sheet with a new Guid gets a path under DataPath named <Guid>.xml, so Save
                // writes a copy there rather than to the imported file; a known Guid is refused
                // with a message.
                if (!alreadContained)
                {
                    testManager.NormDataCollections.Add(collection);
                    collection.FilePath = DataPath + collection.Guid + ".xml";
                    selectedCollection = collection;
                    // Rebuilding the combo selects the imported sheet, and its
                    // SelectedIndexChanged loads the sheet into the fields and the list.
                    LoadNormDataList();
                    NormDataLoaded = true;
                }
                else
                {
                    TEMessageBox.Show(this, SuiteResources.NormativeDataAlreadyExistsDataNotImported, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            // Set on every path that gets past both dialogs.
            IsDirty = true;
        }

        /// <summary>
        /// Handles the Click event of the buttonNewSheet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonNewSheet_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            var dlg = new EnterFileName();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Creates the sheet only if neither the name as entered nor the name plus .xml
                // exists in DataPath; otherwise the click does nothing and shows no message. For
                // example, Adults checks Adults and Adults.xml, while Adults.xml checks only
                // Adults.xml.
                if (!File.Exists(DataPath + dlg.Filename) && (new FileInfo(dlg.Filename).Extension == ".xml" || !File.Exists(DataPath + dlg.Filename + ".xml")))
                {
                    var collection = new TENormDataCollection
                    {
                        Name = dlg.Filename,
                        FilePath = DataPath + dlg.Filename
                    };
                    // A name without an .xml extension gets one for the file only; Name keeps the
                    // text as entered.
                    var fileInfo = new FileInfo(dlg.Filename);
                    if (fileInfo.Extension != ".xml")
                    {
                        collection.FilePath = DataPath + dlg.Filename + ".xml";
                    }

                    // Unlike other edits, a new sheet is written to disk right away.
                    collection.Save();
                    testManager.NormDataCollections.Add(collection);
                    // Before the combo is rebuilt, Count - 1 points at the previously last sheet,
                    // or -1 if there are none; LoadNormDataList then rebuilds the items and
                    // selects the new sheet by Guid.
                    comboBoxDataSheet.SelectedIndex = comboBoxDataSheet.Items.Count - 1;
                    selectedCollection = collection;
                    LoadNormDataList();
                    NormDataLoaded = true;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonRemove control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }
            if (selectedCollection == null)
            {
                return;
            }

            // Sheets marked read-only cannot be removed; the user gets a message instead.
            if (selectedCollection.Readonly)
            {
                TEMessageBox.Show(this, TECommonResources.String_CannotRemove, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var message = string.Format(CultureInfo.InvariantCulture, SuiteResources.ConfirmRemovingSelectedNormDataSet, selectedCollection.Name);
            if (TEMessageBox.Show(this, message, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // The file is deleted as soon as the user confirms, so cancelling the dialog
                // afterwards does not restore it.
                if (File.Exists(selectedCollection.FilePath))
                {
                    File.Delete(selectedCollection.FilePath);
                }

                testManager.NormDataCollections.Remove(selectedCollection);

                // When the last sheet is gone, all fields are emptied, the combo is cleared, and
                // OK is re-enabled so the dialog can still be confirmed with no sheet.
                if (testManager.NormDataCollections.Count == 0)
                {
                    ClearAll();
                    selectedCollection = null;
                    NormDataLoaded = false;
                    buttonOK.Enabled = true;
                    comboBoxDataSheet.Items.Clear();
                    comboBoxDataSheet.Text = "";
                    comboBoxDataSheet.SelectedIndex = -1;
                    return;
                }

                // The same index is removed from the combo as from the collection list, which
                // relies on both being in the same order; setting index 0 then raises
                // SelectedIndexChanged and loads the first remaining sheet.
                comboBoxDataSheet.Items.RemoveAt(comboBoxDataSheet.SelectedIndex);
                comboBoxDataSheet.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (IsDirty)
            {
                // Either answer closes the dialog; Yes saves every sheet first.
                if (TEMessageBox.Show(this, TECommonResources.String_SaveChanges, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Save();
                }
            }

            Close();
        }

        /// <summary>
        /// Handles the Click event of the buttonOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (selectedCollection != null)
            {
                int stimLevel;
                // The stimulus level and notes are copied into the sheet only here; for example
                // "65" stores 65, while "65.5" or an empty box stores 0.
                selectedCollection.StimLevel = int.TryParse(txtStimLevel.Text, out stimLevel) ? stimLevel : 0;
                selectedCollection.Notes = txtNotes.Text;
                // Records the chosen sheet's Guid on the TestManager before every sheet is saved;
                // the button's DialogResult then closes the form.
                testManager.NormDataGuid = selectedCollection.Guid;
            }

            Save();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the listViewNormDataList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void listViewNormDataList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the fields fall back to defaults, so the next Add/Save adds a new
            // line.
            if (listViewNormDataList.SelectedIndices.Count == 0)
            {
                ClearData();
                return;
            }

            var line = (TENormDataLine)listViewNormDataList.Items[listViewNormDataList.SelectedIndices[0]].Tag;
            if (line != null)
            {
                ReadData(line);
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonAddSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonAddSave_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // With no row selected, a new line built from the fields is appended to the sheet and
            // the list; otherwise the selected row's line is overwritten and its row refreshed.
            // SetData casts comboBoxGroups.SelectedItem, so a category must be selected.
            if (listViewNormDataList.SelectedIndices.Count <= 0)
            {
                var line = new TENormDataLine();
                SetData(line);
                selectedCollection.Items.Add(line);
                AddLineToListView(line);
            }
            else
            {
                var item = listViewNormDataList.Items[listViewNormDataList.SelectedIndices[0]];
                var line = (TENormDataLine)item.Tag;
                SetData(line);
                UpdateListViewItem(item);
            }

            IsDirty = true;
        }

        /// <summary>
        /// Handles the Validating event of the textBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void textBox_Validating(object sender, CancelEventArgs e)
        {
            var textBox = (ZALNERO.Common.UI.TextBox)sender;
            // An empty box passes without a message and does not set IsDirty.
            if (textBox.Text.Length == 0)
            {
                return;
            }

            double testDouble;
            int testInt;
            var ok = double.TryParse(textBox.Text, out testDouble);
            // txtCF must parse as an int and every other box as a double, both using the current
            // culture.
            if (((Control)sender).Name == "txtCF")
            {
                ok = int.TryParse(textBox.Text, out testInt);
            }

            if (ok)
            {
                // Text holding the group separator is refused even though it parses; for example,
                // in en-US "1,000" parses as 1000 but is rejected.
                ok = !textBox.Text.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator);
            }

            // On failure the warning is shown and focus is moved back with Focus(); the event
            // itself is not cancelled.
            if (!ok)
            {
                TEMessageBox.Show(this, TECommonResources.String_InvalidCharacters, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox.Focus();
                textBox.SelectAll();
            }

            // Any non-empty box marks the dialog dirty while the sheet is editable, whether or not
            // the text changed or passed.
            if (selectedCollection != null && !selectedCollection.Readonly)
            {
                IsDirty = true;
            }
        }

        /// <summary>
        /// Handles the Validating event of the comboBoxDataSheet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void comboBoxDataSheet_Validating(object sender, CancelEventArgs e)
        {
            // The combo's DropDown style allows typing, so leaving it renames the selected sheet
            // to the typed text.
            if (selectedCollection == null)
            {
                return;
            }

            // An empty name shows a message and leaves the old name unchanged.
            if (comboBoxDataSheet.Text.Length == 0)
            {
                TEMessageBox.Show(this, TECommonResources.String_NameIsEmpty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (selectedCollection.Name != comboBoxDataSheet.Text)
            {
                selectedCollection.Name = comboBoxDataSheet.Text;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboBoxDataSheet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboBoxDataSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1, raised for example when the items are cleared, is ignored; any other index
            // is used directly as a position in NormDataCollections.
            if (comboBoxDataSheet.SelectedIndex != -1)
            {
                selectedCollection = (TENormDataCollection)testManager.NormDataCollections[comboBoxDataSheet.SelectedIndex];
                LoadCommonData();
                AddItemsToListView(selectedCollection);
                DisplayLogic();
            }
        }

        /// <summary>
        /// Loads the stimulus level and notes of the selected data sheet.
        /// </summary>
        public void LoadCommonData()
        {
            // Requires selectedCollection to be set; StimLevel is shown as an integer string.
            txtStimLevel.Text = selectedCollection.StimLevel.ToString();
            txtNotes.Text = selectedCollection.Notes;
        }

        /// <summary>
        /// Read-only sheets disable Remove, Add/Save and Delete and check the box, while editable
        /// sheets re-enable them; Export, Clear and OK are left as they are.
        /// </summary>
        private void DisplayLogic()
        {
            if (selectedCollection.Readonly)
            {
                buttonRemove.Enabled = false;
                buttonAddSave.Enabled = false;
                buttonDelete.Enabled = false;
                checkBoxReadonly.Checked = true;
            }
            else
            {
                buttonRemove.Enabled = true;
                buttonAddSave.Enabled = true;
                buttonDelete.Enabled = true;
                checkBoxReadonly.Checked = false;
            }
        }

        /// <summary>
        /// A null sheet leaves the list unchanged; otherwise the list and fields are cleared and
        /// the lines are added in the sheet's order.
        /// </summary>
        private void AddItemsToListView(TENormDataCollection collection)
        {
            if (collection == null)
            {
                return;
            }

            listViewNormDataList.Items.Clear();
            ClearData();
            foreach (TENormDataLine line in collection.Items)
            {
                AddLineToListView(line);
            }
        }

        private void SetData(TENormDataLine line)
        {
            // Any parse failure stores 0; for example "1000" stores 1000, while "1000.5" or ""
            // stores 0.
            try
            {
                line.CF = int.Parse(txtCF.Text);
            }
            catch (Exception)
            {
                line.CF = 0;
            }

            line.Stdv = ParseString2Double(textBoxStdv.Text);
            line.Mean = ParseString2Double(textBoxMean.Text);
            line.P1 = ParseString2Double(textBoxP1.Text);
            line.P5 = ParseString2Double(textBoxP5.Text);
            line.P10 = ParseString2Double(textBoxP10.Text);
            line.P50 = ParseString2Double(textBoxP50.Text);
            line.P90 = ParseString2Double(textBoxP90.Text);
            line.P95 = ParseString2Double(textBoxP95.Text);
            line.P99 = ParseString2Double(textBoxP99.Text);
            line.Category = ((EnumWrapper<NormCategory>)comboBoxGroups.SelectedItem).Value;
        }

        /// <summary>
        /// Returns 0.0 for any text double.Parse rejects in the current culture, such as "" or
        /// "abc", so an invalid field is saved as zero and no error is raised.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static double ParseString2Double(string s)
        {
            try
            {
                return double.Parse(s);
            }
            catch (Exception)
            {
                return 0.0;
            }
        }

        private void ReadData(TENormDataLine line)
        {
            // The frequency is shown as a plain integer string, in the form SetData parses it
            // back.
            txtCF.Text = line.CF.ToString();
            // Values are shown in the current culture's format, the same one used to parse them.
            textBoxStdv.Text = line.Stdv.ToString(CultureInfo.CurrentCulture);
            textBoxMean.Text = line.Mean.ToString(CultureInfo.CurrentCulture);
            textBoxP1.Text = line.P1.ToString(CultureInfo.CurrentCulture);
            textBoxP5.Text = line.P5.ToString(CultureInfo.CurrentCulture);
            textBoxP10.Text = line.P10.ToString(CultureInfo.CurrentCulture);
            textBoxP50.Text = line.P50.ToString(CultureInfo.CurrentCulture);
            textBoxP90.Text = line.P90.ToString(CultureInfo.CurrentCulture);
            textBoxP95.Text = line.P95.ToString(CultureInfo.CurrentCulture);
            textBoxP99.Text = line.P99.ToString(CultureInfo.CurrentCulture);
            // Selects the index IndexOf returns for the line's category; -1 leaves no category
            // selected.
            comboBoxGroups.SelectedIndex = comboBoxGroups.Items.IndexOf(line.Category);
        }

        /// <summary>
        /// Only the text boxes in panel1 are reset; the stimulus level and notes in panel2 are left
        /// as they are. "0" makes untouched fields save as zero, and the first category is selected
        /// when any exists.
        /// </summary>
        private void ClearData()
        {
            foreach (Control control in panel1.Controls)
            {
                if (control is ZALNERO.Common.UI.TextBox)
                {
                    control.Text = "0";
                }
            }

            if (comboBoxGroups.Items.Count > 0)
            {
                comboBoxGroups.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Empties every field, both panels and the list, and clears the category selection; used
        /// once the last sheet has been removed.
        /// </summary>
        private void ClearAll()
        {
            foreach (Control control in panel1.Controls)
            {
                if (control is ZALNERO.Common.UI.TextBox)
                {
                    control.Text = "";
                }
            }

            listViewNormDataList.Items.Clear();
            txtNotes.Text = "";
            txtStimLevel.Text = "";
            comboBoxGroups.SelectedIndex = -1;
        }

        private void AddLineToListView(ITENormDataLine line)
        {
            // The first string of ToStringArray becomes the item text and the rest become subitems
            // in column order; a null group puts the item in the list view's default group.
            var group = FindGroup(line.Category);
            var item = new ListViewItem(line.ToStringArray(), group) { Tag = line };
            listViewNormDataList.Items.Add(item);
        }

        private ListViewGroup FindGroup(NormCategory category)
        {
            foreach (ListViewGroup group in listViewNormDataList.Groups)
            {
                if (((EnumWrapper<NormCategory>)group.Tag).Value == category)
                {
                    return group;
                }
            }

            return null;
        }

        /// <summary>
        /// Example with ToStringArray = [CF, Mean, …] of n strings: Clear then setting Text gives
        /// [CF]; AddRange gives [CF, CF, Mean, …], n+1 entries; RemoveAt(0) leaves n entries
        /// matching the array. The group is reassigned because the category may have changed.
        /// </summary>
        private void UpdateListViewItem(ListViewItem item)
        {
            var line = (TENormDataLine)item.Tag;
            item.SubItems.Clear();
            item.Text = line.ToStringArray()[0];
            item.SubItems.AddRange(line.ToStringArray());
            item.SubItems.RemoveAt(0);
            var group = FindGroup(line.Category);
            item.Group = group;
        }

        private void Save()
        {
            // Records the selected sheet as the chosen one before writing, so NormDataGuid is
            // updated even when Save is reached from Cancel or Export.
            if (selectedCollection != null)
            {
                testManager.NormDataGuid = selectedCollection.Guid;
            }

            // Each collection saves through its own Save(); sheets already removed from the list
            // are not written.
            foreach (var collection in testManager.NormDataCollections)
            {
                collection.Save();
            }

            IsDirty = false;
        }
    }
}
