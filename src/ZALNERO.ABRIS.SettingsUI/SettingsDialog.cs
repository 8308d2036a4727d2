/*
 * Edits a set of hearing-screening protocols in a modal form. It keeps a local working list taken
 * from the setting holder, shows one protocol at a time through the name combo, and fills the
 * setting controls from it with ReadFromSettings, which calls Reset first to rebuild the choice
 * lists. Edits from controls go to PropertyChanged, which marks the dialog dirty and enables Apply
 * and OK. The flags isLoading, indexChanging and the two narrow-band discard flags keep events
 * raised by code from counting as edits or starting reloads. Saving goes through AttemptSave: it
 * validates the name, syncs the local list into the setting holder, maps control text back to
 * values in WriteToSettings and calls SaveSettings.
 */
namespace ZALNERO.ABRIS.SettingsUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Windows.Forms;
    using System.Xml;
    using SELDAVEX.Common.DatabaseInterface;
    using ZALNERO.ABRIS.ABRISCommon;
    using ZALNERO.ABRIS.ABRISCommon.Properties;
    using ZALNERO.ABRIS.ABRISLogic;
    using ZALNERO.ABRIS.ABRISTestData;
    using ZALNERO.Common.PrintWizard;
    using ZALNERO.Common.UI;
    using ZALNERO.Common.XmlTools;
    using ZALNERO.SuiteCommon.SuiteCommonLibrary;
    using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
    using ZALNERO.SuiteCommon.SuiteLogic;
    using ZALNERO.SuiteCommon.SuiteUi;
    using Button = ZALNERO.Common.UI.Button;
    using CheckBox = ZALNERO.Common.UI.CheckBox;
    using Color = System.Drawing.Color;
    using ComboBox = ZALNERO.Common.UI.ComboBox;
    using GroupBox = ZALNERO.Common.UI.GroupBox;
    using Label = ZALNERO.Common.UI.Label;
    using Panel = ZALNERO.Common.UI.Panel;
    using RadioButton = ZALNERO.Common.UI.RadioButton;
    using SuiteStrings = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

    /// <summary>
    /// Dialog for editing hearing-screening protocols. Edits are made on a local protocol list and
    /// persisted only by Apply or OK.
    /// </summary>
    public class SettingsDialog : GradientForm
    {
        /// <summary>
        /// Source and store of protocols, general settings and picture data. AttemptSave writes
        /// through it, and OK hands it the selected protocol.
        /// </summary>
        private readonly SettingHolder settingHolder;
        /// <summary>
        /// Used for its setting holder during import and in UpdateGlocalProtocolList. The
        /// constructor copies the same holder into settingHolder.
        /// </summary>
        private readonly TestManager testManager;
        /// <summary>
        /// Its licence flags decide which stimulus types and choice lists Reset offers, and whether
        /// ReadFromSettings marks stored values as invalid.
        /// </summary>
        private readonly LicenseHolder licenseHolder;

        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private GroupBox groupBoxProtocols;
        private GroupBox groupBoxTestConditions;
        private CheckBox checkBoxAutoStart;
        private GroupBox groupBoxStimuliType;
        /// <summary>
        /// Items are display strings only. ReadFromSettings, WriteToSettings and the selection
        /// handler find the stimulus type by comparing item text with GetStimuliTypeString.
        /// </summary>
        private ComboBox stimuliTypeCombo;
        private GroupBox groupBoxRejectionLevel;
        private ComboBox rejectionComboBox;
        private GroupBox groupBoxGraphicSettings;
        private Label label2;
        private Label label1;
        private Panel panel1;
        private RadioButton radioButtonDetectionCurve;
        private RadioButton radioButtonDetectionBar;
        private RadioButton radioButtonRejectionBar;
        private CheckBox checkBoxShowRejectButtons;
        private RadioButton radioButtonRejectionCurve;
        private GroupBox groupBoxStimuliIntensity;
        /// <summary>
        /// Holds the first intensity, filled by Reset from the protocol's intensity choices or from
        /// the single default.
        /// </summary>
        private ComboBox intensityCombo;
        private GroupBox groupBoxStopCriteria;
        private Label labelRNoise;
        /// <summary>
        /// Item 0 is always the Off entry. Later items follow ResidualNoiseChoices in order, which
        /// is why ReadFromSettings selects choice i at index i + 1.
        /// </summary>
        private ComboBox comboBoxRNoise;
        private Label labelTimeLimit;
        private ComboBox comboBoxTimeLimit;
        private Button printWizardButton;
        private Label label3;
        /// <summary>
        /// Its item order matches the protocols list, so SelectedIndex is also an index into
        /// protocols.
        /// </summary>
        public ComboBox testComboBox;
        private Button deleteButton;
        private Button importButton;
        private Button newButton;
        private Button exportButton;
        private OpenFileDialog ImportFileDialog;
        private SaveFileDialog ExportFileDialog;
        private RadioButton radioButtonMastoid;
        private RadioButton radioButtonNape;
        private Label label5;
        private Label label4;
        private PictureBox pictureBoxNape;
        private PictureBox pictureBoxMastoid;
        private Label label7;
        private Label label6;
        private Button buttonApply;
        /// <summary>
        /// Shows an icon next to each control whose stored value is not covered by a licence. Reset
        /// clears all icons before each load.
        /// </summary>
        private ErrorProvider errorProvider1;
        private Label labelIntensityLo;
        private Label labelIntensityHi;
        /// <summary>
        /// The second intensity, shown only for HILO chirp and narrow band. WriteToSettings copies
        /// the first intensity into it for every other type.
        /// </summary>
        private ComboBox intensityCombo2;
        /// <summary>
        /// Second narrow-band frequency. ReloadNBCombo keeps it from ever offering the frequency
        /// chosen in comboBoxNB1.
        /// </summary>
        private ComboBox comboBoxNB2;
        /// <summary>
        /// First narrow-band frequency. Each item starts with a single digit in kHz, which
        /// GetNBFreq and SetNBFreq parse.
        /// </summary>
        private ComboBox comboBoxNB1;
        private CheckBox checkBoxEnablePassRefer;
        private Label label8;
        /// <summary>
        /// Index of the last protocol that was fully loaded. It is used to restore the selection
        /// and to find the protocol to delete or export.
        /// </summary>
        private int previousProtocolIndex = -1;
        /// <summary>
        /// Position of the entry whose Guid equals currentGuid, set by UpdateProtocolList. It is -1
        /// when no entry matched before the fallback. AttemptSave uses it to reselect after a
        /// declined rename.
        /// </summary>
        private int protocolIndex = -1;
        /// <summary>
        /// Passed to every SuiteMessage call so the message boxes follow the suite configuration.
        /// </summary>
        private readonly IConfiguration configuration;
        /// <summary>
        /// The protocol shown in the controls. It is either an entry of protocols or a new object
        /// created by New, Import or the fallback in ReloadProtocols, and WriteToSettings writes
        /// into it in place.
        /// </summary>
        private IAbrisProtocolSettings currentProtocol;
        /// <summary>
        /// Guid string of the entry that UpdateProtocolList should select after each rebuild.
        /// newButton_Click offers a copy only when it is not empty.
        /// </summary>
        private string currentGuid;
        /// <summary>
        /// True while code sets comboBoxNB1, so its handler skips the reload of the other combo and
        /// the dirty marking.
        /// </summary>
        private bool discardNB1Combo;
        /// <summary>
        /// Same as discardNB1Combo, for comboBoxNB2.
        /// </summary>
        private bool discardNB2Combo;
        /// <summary>
        /// Set just before a programmatic SelectedIndex change so the next SelectedIndexChanged is
        /// ignored.
        /// </summary>
        private bool indexChanging;
        /// <summary>
        /// Set by PropertyChanged. It is cleared by a successful write, by discarding through
        /// CheckforChangesPromptAndReload, by Delete and by Apply.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// True while ReadFromSettings fills controls, so PropertyChanged and the check-box
        /// handlers treat those changes as loading, not as edits.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Mastoid picture and electrode positions, loaded in Reset and drawn by the mastoid Paint
        /// handler.
        /// </summary>
        private MainPictureData mastoidData;
        private MainPictureData napeData;
        /// <summary>
        /// Set when typed text differs from the protocol name. It is cleared by WriteToSettings, or
        /// before the rename prompt in AttemptSave.
        /// </summary>
        private bool nameChanged;
        /// <summary>
        /// The name to save, taken from the combo text when it differs from the protocol's name.
        /// </summary>
        private string tmpName = "";
        /// <summary>
        /// Set by Delete so that Apply, OK and Cancel treat a deletion as an unsaved change even
        /// though isDirty is false.
        /// </summary>
        private bool protocolDeleted;
        /// <summary>
        /// Local working copy of the visible protocols. New, Import and Delete change only this
        /// list until AttemptSave syncs it.
        /// </summary>
        private List<IAbrisProtocolSettings> protocols;
        /// <summary>
        /// Scale from picture-data coordinates to picture-box pixels, set in Reset. It always
        /// equals yFactor.
        /// </summary>
        private double xFactor;
        private double yFactor;
        /// <summary>
        /// Print-wizard service used by the Print wizard button, by import to register templates
        /// and by export to embed them.
        /// </summary>
        private readonly IPrintWizard printWizardInterface;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsDialog" /> class.
        /// </summary>
        /// <param name="testManager">TestManager object holding the settings</param>
        /// <param name="licenseHolder">Licenseholder object from TestManager</param>
        /// <param name="guid">Current guid to focus</param>
        public SettingsDialog(TestManager testManager, LicenseHolder licenseHolder, string guid)
        {
            // Controls must exist before UpdateResources and the item additions below touch them.
            this.InitializeComponent();
            // Replaces the designer's fixed texts with resource strings.
            this.UpdateResources();
            // The wizard comes from the suite control of the TestManager singleton, not from the
            // testManager parameter.
            this.printWizardInterface = Tools.GetPrintWizard(TestManager.Instance().SuiteControl, "", null);
            // Overrides the designer length so names fit the suite-wide limit.
            this.testComboBox.MaxLength = SuiteConstants.ProtocolNameLength;
            // These fields must be set before ReloadProtocols, which reads all of them.
            this.testManager = testManager;
            this.licenseHolder = licenseHolder;
            this.configuration = testManager.SuiteControl.Configuration;
            this.settingHolder = testManager.SettingHolderObj;
            // The Guid to select first. ReloadProtocols looks it up in the setting holder.
            this.currentGuid = guid;

            // The narrow-band items are added before the first load so SetNBFreq has entries whose
            // leading digit it can match.
            this.comboBoxNB1.Items.Add("1 " + Resources.String_kHz);
            this.comboBoxNB1.Items.Add("2 " + Resources.String_kHz);
            this.comboBoxNB1.Items.Add("4 " + Resources.String_kHz);

            // Same three frequencies for the second band. ReloadNBCombo later removes the one
            // chosen in the other combo.
            this.comboBoxNB2.Items.Add("1 " + Resources.String_kHz);
            this.comboBoxNB2.Items.Add("2 " + Resources.String_kHz);
            this.comboBoxNB2.Items.Add("4 " + Resources.String_kHz);

            // Loads the visible protocols and shows the one with the given Guid. If none matches,
            // a blank new default protocol is shown.
            this.ReloadProtocols(true);
            // OK starts disabled and is enabled only by PropertyChanged or by a deletion.
            this.buttonOK.Enabled = false;
            // Cleared explicitly once the initial load is done, so user changes from now on count
            // as edits.
            this.isLoading = false;
        }

        /// <summary>
        /// Sets every visible caption from the suite and module resource strings, overwriting the
        /// literal texts assigned in InitializeComponent.
        /// </summary>
        private void UpdateResources()
        {
            this.Text = SuiteStrings.ProtocolSetupDialogHeader;
            this.groupBoxProtocols.Text = SuiteStrings.GroupBoxHeaderProtocols;
            this.label3.Text = SuiteStrings.LabelSelectedProtocolColon;
            this.printWizardButton.Text = SuiteStrings.ButtonPrintWizard;
            this.deleteButton.Text = SuiteStrings.ButtonDelete;
            this.importButton.Text = SuiteStrings.ButtonImport;
            this.newButton.Text = SuiteStrings.ButtonNew;
            this.exportButton.Text = SuiteStrings.ButtonExport;
            this.checkBoxEnablePassRefer.Text = SuiteStrings.CheckBoxEnablePassRefer;
            this.groupBoxStimuliType.Text = SuiteStrings.GroupBoxHeaderStimulusType;
            this.groupBoxRejectionLevel.Text = SuiteStrings.GroupBoxHeaderRejectionLevel;
            this.groupBoxGraphicSettings.Text = SuiteStrings.GroupBoxHeaderDisplayOptions;
            this.groupBoxStimuliIntensity.Text = SuiteStrings.GroupBoxHeaderStimulusIntensity;
            this.groupBoxStopCriteria.Text = SuiteStrings.GroupBoxHeaderStopCriteria;
            this.groupBoxTestConditions.Text = Resources.GroupBoxHeaderTestConditions;
            this.ImportFileDialog.Title = SuiteStrings.ImportProtocolDialogHeader;
            this.ExportFileDialog.Title = SuiteStrings.ExportProtocolDialogHeader;
            this.labelIntensityHi.Text = Resources.String_High;
            this.labelIntensityLo.Text = Resources.String_Low;
            this.labelTimeLimit.Text = Resources.LabelTimeLimit;
            this.labelRNoise.Text = Resources.LabelResidualNoiseLimit;
            this.checkBoxAutoStart.Text = Resources.AutoStartBeraPhoneOnly;
            this.label4.Text = Resources.MastoidMontage;
            this.label6.Text = Resources.MonauralTestingParantheses;
            this.label5.Text = Resources.NapeMontage;
            this.label7.Text = Resources.SimultaneousBinauralTestingParantheses;
            this.label8.Text = Resources.CheckBoxShowRejectionLevelButtons;
            this.label2.Text = Resources.ShowOutputResultAsColon;
            this.radioButtonDetectionCurve.Text = Resources.Curve;
            this.radioButtonDetectionBar.Text = Resources.Bar;
            this.label1.Text = Resources.ShowEegAsColon;
            this.radioButtonRejectionCurve.Text = Resources.Curve;
            this.radioButtonRejectionBar.Text = Resources.Bar;
            this.buttonOK.Text = SuiteStrings.OkButton;
            this.buttonCancel.Text = SuiteStrings.CancelButton;
            this.buttonApply.Text = SuiteStrings.ApplyButton;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Only left-button clicks act. Keyboard activation arrives as plain EventArgs and also
            // passes.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // On success the pending flags are cleared and Apply is disabled. On failure they stay
            // set so the user can correct the input and try again.
            if (this.AttemptSave())
            {
                this.isDirty = false;
                this.protocolDeleted = false;
                this.buttonApply.Enabled = false;
            }
        }

        /// <summary>
        /// Closes the dialog, first asking whether unsaved edits, renames or deletions may be
        /// dropped.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // Any of the three flags counts as unsaved work, including a deletion that has not
            // been saved yet.
            if (this.isDirty || this.nameChanged || this.protocolDeleted)
            {
                // Yes sets DialogResult to Cancel, which closes the modal form. No sets it to None
                // so the form stays open.
                switch (SuiteMessage.Show(this, this.configuration, ModuleId.Abr, Resources.String_CancelUnsavedSettings, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        this.DialogResult = DialogResult.Cancel;
                        this.isDirty = false;
                        break;
                    case DialogResult.No:
                        this.DialogResult = DialogResult.None;
                        break;
                }
            }
            else
            {
                // With nothing pending the dialog closes at once, without a prompt.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Saves any pending work, then makes the shown protocol the active one and closes.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // A failed save keeps the dialog open. AttemptSave has already shown a message where
            // it has one.
            if (!this.AttemptSave())
                return;
            // The setting holder is given a copy, so later edits to currentProtocol do not change
            // the active settings.
            this.settingHolder.SetProtocolSettings(this.currentProtocol.Copy, true);
            // Reached only after a successful save or when there was nothing to save.
            this.Close();
        }

        /// <summary>
        /// Validates and persists pending edits, renames and deletions. Returns true when there is
        /// nothing to save. A missing name, a declined rename, a name already used by another Guid,
        /// or a failed write returns false and keeps the dialog open.
        /// </summary>
        private bool AttemptSave()
        {
            if (!this.isDirty && !this.nameChanged && !this.protocolDeleted)
                return true;
            // A name made only of spaces counts as missing.
            if (this.testComboBox.Text.Trim().Length == 0)
            {
                SuiteMessage.Show(this, this.configuration, ModuleId.Abr, Resources.String_NameMissing, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.testComboBox.Focus();
                return false;
            }
            // A rename of an existing protocol needs confirmation. On No, the list selection goes
            // back to the current protocol.
            if (!this.currentProtocol.IsNew && this.nameChanged && this.currentProtocol.Name.Trim() != this.tmpName.Trim())
            {
                // Cleared before asking, so a declined rename is dropped. On Yes the rename is
                // still written, because the typing that set this flag also set isDirty through
                // PropertyChanged.
                this.nameChanged = false;
                // The prompt quotes the trimmed old name and the trimmed new name.
                string msg = Resources.String_ChangeProtocolname1 + "\"" + this.currentProtocol.Name.Trim() + "\"" + Resources.String_ChangeProtocolname2 + "\"" + this.tmpName.Trim() + "\"? ";
                if (SuiteMessage.Show(this, this.configuration, ModuleId.Abr, msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    // Setting the index raises SelectedIndexChanged, which returns early when the
                    // index equals previousProtocolIndex.
                    this.testComboBox.SelectedIndex = this.protocolIndex;
                    return false;
                }
                // Rebuilds the name list with triggerChange false, so the selection handler does
                // not reload the controls and lose the edits.
                this.UpdateProtocolList(false);
            }
            // Names must be unique across stored protocols, except for the one with the same Guid,
            // which is this protocol itself.
            foreach (ProtocolSettings protocol in this.settingHolder.GetProtocols())
            {
                // An exact, case-sensitive comparison against the trimmed new name, checked over
                // all stored protocols and not only the visible ones.
                if (protocol.Name == this.tmpName.Trim() && protocol.GuidString != this.currentProtocol.GuidString)
                {
                    SuiteMessage.Show(this, this.configuration, ModuleId.Abr, Resources.String_ProtocolExist, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.testComboBox.Focus();
                    return false;
                }
            }
            // The name is assigned before the list sync so that protocols added to the setting
            // holder already carry it.
            this.currentProtocol.Name = this.tmpName;
            // Pushes the local add and delete changes to the setting holder before writing the
            // edited protocol.
            this.UpdateGlocalProtocolList();
            // WriteToSettings runs only for real edits or new protocols. A pure deletion just
            // syncs the list and saves.
            if (this.isDirty || this.nameChanged || this.currentProtocol.IsNew || this.settingHolder.ProtocolSettings != this.currentProtocol)
            {
                // A selection that WriteToSettings cannot map back returns false here, and
                // SaveSettings is skipped. List changes already pushed by UpdateGlocalProtocolList
                // stay in the setting holder in memory.
                if ((this.isDirty || this.nameChanged || this.currentProtocol.IsNew) && !this.WriteToSettings(this.tmpName.Trim()))
                    return false;
            }
            // Persists the setting holder only after all validation and mapping has succeeded.
            this.settingHolder.SaveSettings();
            return true;
        }

        /// <summary>
        /// Gets called when the Selectedindex of the protocol combo box has changed.
        /// You have to check that nothing has change and we have to prompt the user to save changes otherwise
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void testComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting SelectedIndex from code raises this event again. indexChanging swallows
            // exactly one such re-entry, so every programmatic change here sets the flag just
            // before it.
            if (this.testComboBox.SelectedIndex == this.previousProtocolIndex)
                return;
            // Consumes the flag that code sets just before it changes SelectedIndex.
            if (this.indexChanging)
            {
                this.indexChanging = false;
                return;
            }
            // Unsaved edits must be discarded or kept before switching. The target index is saved
            // first because CheckforChangesPromptAndReload reloads the list and resets the
            // selection.
            if (this.isDirty || this.nameChanged)
            {
                int index = this.testComboBox.SelectedIndex;
                this.indexChanging = true;
                // Only isDirty causes a prompt and reload. A pending rename on its own passes
                // straight through.
                if (!this.CheckforChangesPromptAndReload())
                {
                    // cancel or didnt want to discard
                    this.indexChanging = true;
                    // On cancel the old protocol is selected again, with the flag set so that
                    // re-selection does not re-run this logic.
                    this.testComboBox.SelectedIndex = this.previousProtocolIndex;
                    // Returns focus to the name combo after the selection has been put back.
                    this.testComboBox.Focus();
                    return;
                }
                // The reload rebuilt the list and reset the selection, so the target index is set
                // again with the flag raised, and the code below then loads it.
                this.indexChanging = true;
                this.testComboBox.SelectedIndex = index;
            }
            // After a reload or deletion there may be no selection. An empty list disables delete
            // and export and stops here; otherwise the first entry is selected.
            if (this.testComboBox.SelectedIndex < 0)
            {
                if (this.testComboBox.Items.Count == 0)
                {
                    this.deleteButton.Enabled = false;
                    this.exportButton.Enabled = false;
                    this.indexChanging = false;
                    return;
                }
                this.indexChanging = true;
                this.testComboBox.SelectedIndex = 0;
            }
            // Read-only protocols get a non-editable list style so their name cannot be typed
            // over.
            if (this.protocols[this.testComboBox.SelectedIndex].ReadOnly)
                this.testComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            else
                this.testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            // Default protocols can never be deleted or exported, whatever their read-only flag.
            if (this.protocols[this.testComboBox.SelectedIndex].ProtocolType == ProtocolType.Default)
            {
                this.deleteButton.Enabled = false;
                this.exportButton.Enabled = false;
            }
            else
            {
                this.deleteButton.Enabled = true;
                this.exportButton.Enabled = true;
            }
            // Records the new selection before loading. The Guid lets later list rebuilds find the
            // same entry again.
            this.protocolIndex = this.testComboBox.SelectedIndex;
            this.currentGuid = this.protocols[this.testComboBox.SelectedIndex].GuidString;
            this.currentProtocol = this.protocols[this.testComboBox.SelectedIndex];
            // Resets the choice lists and fills every control from the newly selected protocol
            // without marking it dirty.
            this.ReadFromSettings();
            // Cleared in case a nested programmatic change left the flag set.
            this.indexChanging = false;
            // Updated last, so the early return at the top skips repeated events for the same
            // entry.
            this.previousProtocolIndex = this.testComboBox.SelectedIndex;
        }

        /// <summary>
        /// Gets called when the import button is clicked.
        /// Opens a OpenFileDialog window to load a new Xml-protocol file with the extension ".ptc"
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void importButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // The imported protocol replaces currentProtocol, so unsaved edits must be discarded
            // first. Cancelling stops the import.
            if (!this.CheckforChangesPromptAndReload())
                return;
            // Preselects the .ptc pattern and allows a single existing file.
            this.ImportFileDialog.FileName = "*.ptc";
            this.ImportFileDialog.Filter = "ABRIS protocol (*.ptc)|*.ptc";
            this.ImportFileDialog.FilterIndex = 1;
            this.ImportFileDialog.RestoreDirectory = true;
            this.ImportFileDialog.Multiselect = false;
            this.ImportFileDialog.CheckFileExists = true;
            // Tag names the dialog. It has no effect in this code.
            this.ImportFileDialog.Tag = "ImportProtocolDialog";
            if (this.ImportFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Any exception while reading or applying the file is reported as a general import
                // error.
                try
                {
                    // Starts with a document that has a root element. Load then replaces its whole
                    // content with the file.
                    XmlDocument xmlDocument = XmlHelper.CreateDocument("ABRISImport");
                    // With a null resolver, external DTDs and entities referenced by the imported
                    // file are not fetched.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(this.ImportFileDialog.FileName);
                    // Created even if the file has no root element, so it keeps its constructor
                    // defaults in that case.
                    ProtocolSettings tmpProtocolSettings = new ProtocolSettings();
                    if (xmlDocument.DocumentElement != null)
                    {
                        // Only the first Protocol element of the file is loaded.
                        XmlElement protocolElement = (XmlElement)xmlDocument.DocumentElement.GetElementsByTagName("Protocol")[0];
                        tmpProtocolSettings.LoadFromXML(protocolElement);
                    }
                    // An imported protocol always gets a new Guid and counts as new. It is
                    // therefore stored as a separate entry on save and never replaces an existing
                    // one.
                    tmpProtocolSettings.IsNew = true;
                    // The new Guid keeps the import apart from the exported source, even when that
                    // source is still in the list.
                    tmpProtocolSettings.Guid = Guid.NewGuid();
                    if (xmlDocument.DocumentElement != null)
                    {
                        // Only the first PrintTemplate element is read. When it is missing the
                        // template becomes empty and is not registered.
                        XmlElement templateElement = (XmlElement)xmlDocument.DocumentElement.GetElementsByTagName("PrintTemplate")[0];
                        string template = templateElement != null ? templateElement.InnerText : "";
                        // Template text of 10 characters or fewer is treated as absent and not
                        // registered.
                        if (template.Length > 10)
                            this.printWizardInterface.AddTemplate(template);
                    }
                    // A read-only protocol that already exists in the setting holder is not
                    // imported a second time.
                    if (tmpProtocolSettings.ReadOnly && this.testManager.SettingHolderObj.ProtocolExists(tmpProtocolSettings))
                    {
                        // The message names the protocol, and the import stops before anything
                        // changes.
                        SuiteMessage.Show(this, this.configuration, ModuleId.Abr, string.Format(Resources.String_ImportReadOnly, tmpProtocolSettings.Name), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The controls are filled before the protocol joins the list. The Guid is then
                    // set so UpdateProtocolList selects the imported entry.
                    this.currentProtocol = tmpProtocolSettings;
                    this.ReadFromSettings();
                    this.protocols.Add(tmpProtocolSettings);
                    this.currentGuid = tmpProtocolSettings.GuidString;
                    // Rebuilds the names with the imported protocol added at the end of the list.
                    this.UpdateProtocolList(true);
                    // Enables or disables the setting controls according to the imported read-only
                    // flag.
                    this.ReadOnly(tmpProtocolSettings.ReadOnly);
                    // Marks the dialog dirty so the import is persisted only when saved.
                    this.PropertyChanged(null, null);
                }
                catch
                {
                    // Reading, parsing and applying the file share this single error message.
                    SuiteMessage.Show(this, this.configuration, ModuleId.Abr, Resources.String_importerror, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Gets called when the export button is clicked.
        /// Opens a SaveFileDialog window to save a new Xml-protocol file with the extension ".ptc"
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void exportButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // Exports the last selected protocol. The read-only answer is written onto that
            // in-memory protocol as well as into the file.
            IAbrisProtocolSettings protocol = this.protocols[this.previousProtocolIndex];
            // Characters not allowed in file names are removed from the shown name to form the
            // suggested file name.
            string fileName = Tools.RemoveInvalidFileNameChars(this.testComboBox.Text);
            if (SuiteMessage.Show(this, this.configuration, ModuleId.Abr, Resources.String_SaveReadOnly, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                protocol.ReadOnly = true;
            else
                protocol.ReadOnly = false;
            // The dialog starts with the cleaned protocol name and the .ptc filter.
            this.ExportFileDialog.FileName = fileName;
            this.ExportFileDialog.Filter = "ABRIS protocol (*.ptc)|*.ptc";
            this.ExportFileDialog.FilterIndex = 1;
            this.ExportFileDialog.RestoreDirectory = true;
            this.ExportFileDialog.Tag = "ExportProtocolDialog";
            if (this.ExportFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Builds the document that importButton_Click reads back. The protocol is written
                // under the root, and import takes the first Protocol element it finds.
                XmlDocument xmlDocument = XmlHelper.CreateDocument("ABRISExport");
                protocol.SaveToXML(xmlDocument.DocumentElement);
                string template = "";
                // When no wizard is available, the template stays empty and no PrintTemplate
                // element is written.
                if (this.printWizardInterface != null)
                    template = this.printWizardInterface.GetTemplate(protocol.PrintTemplateID);
                // The print template is embedded only when the wizard returns one, so import can
                // register it again.
                if (template != "")
                    XmlHelper.AddElement(xmlDocument.DocumentElement, "PrintTemplate", template);
                // Writes to the chosen path. The dialog has already handled the overwrite choice.
                xmlDocument.Save(this.ExportFileDialog.FileName);
            }
        }

        /// <summary>
        /// Gets called when the new button is clicked.
        /// Asks and makes a copy of current settings or a whole new reset protocol
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void newButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // Unsaved edits must be discarded first, because the new protocol replaces
            // currentProtocol. Cancelling stops here.
            if (!this.CheckforChangesPromptAndReload())
                return;
            // The controls are made editable for the new protocol. ReadOnly still keeps them
            // disabled while the current protocol is a Default type.
            this.ReadOnly(false);
            // The name field must accept typing, even if the previous protocol was shown in the
            // read-only list style.
            this.testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            // A copy is offered only when some protocol is current. Otherwise, or on No, a fresh
            // default protocol is created.
            if (this.currentGuid != "" && SuiteMessage.Show(this, this.configuration, ModuleId.Abr, Resources.String_CreateCopy, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Copy gives a separate object, so edits to the copy leave the original entry
                // untouched.
                this.currentProtocol = this.currentProtocol.Copy;
                // Custom type makes the copy deletable and exportable once it is stored.
                this.currentProtocol.ProtocolType = ProtocolType.Custom;
                // A fresh Guid makes it a separate entry, both in the name lookup and in the list
                // sync.
                this.currentProtocol.Guid = Guid.NewGuid();
                // The name gets the copy suffix and is then made unique among visible protocols.
                this.currentProtocol.Name = this.GetNextCopyName(this.currentProtocol.Name + Resources.String_Copy);
                this.indexChanging = true;
                // The name is shown at the top straight away. UpdateProtocolList below rebuilds
                // the list from protocols anyway.
                this.testComboBox.Items.Insert(0, this.currentProtocol.Name);
                // Set while indexChanging is true, so the selection handler does not load the list
                // entry at index 0 over the new copy.
                this.testComboBox.SelectedIndex = 0;
                this.previousProtocolIndex = 0;
                this.indexChanging = false;
            }
            else
            {
                // An empty name forces the user to type one, because AttemptSave rejects an empty
                // combo text.
                this.testComboBox.Text = "";
                this.currentProtocol = new ProtocolSettings();
                this.currentProtocol.ProtocolType = ProtocolType.Custom;
                this.currentProtocol.Guid = Guid.NewGuid();
                // A blank protocol takes the default values before the controls are filled from
                // it.
                this.currentProtocol.LoadDefault();
            }
            this.currentProtocol.ReadOnly = false;
            // New and not read-only, so WriteToSettings adds it to the setting holder on the first
            // save.
            this.currentProtocol.IsNew = true;
            // Lets UpdateProtocolList find and select the new entry after its rebuild.
            this.currentGuid = this.currentProtocol.GuidString;
            // Added only to the local list. The setting holder learns about it in AttemptSave.
            this.protocols.Add(this.currentProtocol);
            this.testComboBox.Focus();
            this.ReadFromSettings();
            this.UpdateProtocolList(true);
            // A new unsaved protocol cannot be deleted or exported until it is stored.
            this.deleteButton.Enabled = false;
            this.exportButton.Enabled = false;
            // Marks the dialog dirty so the new protocol must be saved or discarded.
            this.PropertyChanged(null, null);
        }

        /// <summary>
        /// Appends a counter until the name is unused, replacing any earlier bracketed counter. For
        /// example, if "X" is taken it becomes "X (1)"; if that is taken too, "(1)" is cut off and
        /// "(2)" appended.
        /// </summary>
        private string GetNextCopyName(string name)
        {
            // The counter starts at zero on every call and grows until a free name is found. Only
            // names in the setting holder's visible protocols are checked, not unsaved entries of
            // the local list.
            int counter = 0;
            while (this.ProtocolNameExist(name))
            {
                counter++;
                name = this.RemoveParatheses(name);
                // For example, when "X (1)" is taken, the cut leaves "X " with its trailing space,
                // so the next attempt is "X  (2)" with two spaces.
                name = name + " (" + counter + ")";
            }
            return name;
        }

        /// <summary>
        /// An exact, case-sensitive, untrimmed match against the setting holder's visible protocol
        /// names.
        /// </summary>
        private bool ProtocolNameExist(string name)
        {
            foreach (IAbrisProtocolSettings protocol in this.settingHolder.GetVisibleProtocols())
            {
                if (protocol.Name == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Cuts from the '(' that comes before the last ')'. For example, "A (3)" becomes "A ". A
        /// name with no closing bracket is returned unchanged.
        /// </summary>
        private string RemoveParatheses(string name)
        {
            // Scans backwards. The first ')' found switches on cut mode, and the next '(' to its
            // left marks where the cut starts.
            bool cutMode = false;
            for (int i = name.Length - 1; i >= 0; i--)
            {
                if (!cutMode && name[i] == ')')
                    cutMode = true;
                if (cutMode && name[i] == '(')
                    return name.Substring(0, i);
            }
            return name;
        }

        /// <summary>
        /// Removes the protocol last loaded, at previousProtocolIndex, from the local list.
        /// </summary>
        private void removeProtocolButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // Deletion only touches the local list. Nothing is stored until Apply or OK runs
            // AttemptSave.
            this.protocols.Remove(this.protocols[this.previousProtocolIndex]);
            // The deleted Guid is no longer found, so the rebuild falls back to the first
            // remaining entry.
            this.UpdateProtocolList(true);
            // Edits to the removed protocol are dropped, so AttemptSave does not write them.
            this.isDirty = false;
            // One chained assignment enables OK and Apply and records the deletion as unsaved.
            this.buttonOK.Enabled = this.buttonApply.Enabled = this.protocolDeleted = true;
        }

        private void printWizardButton_Click(object sender, EventArgs e)
        {
            // Lets the user choose a print template in a test run of the wizard.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            // The wizard starts on the protocol's template. A different template chosen there
            // marks the protocol dirty.
            this.printWizardInterface.TemplateId = this.currentProtocol.PrintTemplateID;
            // The user may choose another template here. The wizard's TemplateId holds the choice
            // afterwards.
            this.printWizardInterface.Print(PrintMode.Test);
            if (this.currentProtocol.PrintTemplateID != this.printWizardInterface.TemplateId)
            {
                this.currentProtocol.PrintTemplateID = this.printWizardInterface.TemplateId;
                this.PropertyChanged(null, null);
            }
        }

        /// <summary>
        /// Shared handler for all setting controls. It is ignored while controls are filled from a
        /// protocol, so loading never counts as an edit.
        /// </summary>
        private void PropertyChanged(object sender, EventArgs e)
        {
            // Loading does not count as an edit.
            if (this.isLoading)
                return;
            // Any control change makes the dialog dirty and offers Apply and OK.
            this.isDirty = true;
            this.buttonApply.Enabled = true;
            this.buttonOK.Enabled = true;
        }

        /// <summary>
        /// Paints the electrodes represented as a dot, on the nape electrodee shape
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void pictureBoxNape_Paint(object sender, PaintEventArgs e)
        {
            // Draws the electrode dots over the nape montage image, using the data loaded in
            // Reset.
            this.PaintElectrodes(e.Graphics, this.napeData);
        }

        /// <summary>
        /// Paints the electrodes represented as a dot, on the mastoid electrodes shape
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void pictureBoxMastoid_Paint(object sender, PaintEventArgs e)
        {
            // Draws the electrode dots over the mastoid montage image.
            this.PaintElectrodes(e.Graphics, this.mastoidData);
        }

        /// <summary>
        /// Gets called when Selectionindex changes
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void stimuliTypeCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Raised only by a user selection. ReadFromSettings also calls it directly with null
            // arguments. The type is found by comparing the item text with the display string.
            if (this.stimuliTypeCombo.Items[this.stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.HILOChirp, true))
            {
                // HILO chirp uses two intensities labelled Low and High, and no narrow-band
                // frequencies.
                this.comboBoxNB1.Visible = false;
                this.comboBoxNB2.Visible = false;
                this.intensityCombo2.Visible = true;
                this.labelIntensityLo.Text = Resources.String_Low;
                this.labelIntensityHi.Text = Resources.String_High;
                this.labelIntensityHi.Visible = true;
                this.labelIntensityLo.Visible = true;
            }
            else
            if (this.stimuliTypeCombo.Items[this.stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.NarrowBand, true))
            {
                // Narrow band shows both frequency combos, and the two intensity labels show the
                // selected frequencies instead of Low and High.
                this.comboBoxNB1.Visible = true;
                this.comboBoxNB2.Visible = true;
                this.intensityCombo2.Visible = true;
                this.labelIntensityHi.Text = this.comboBoxNB1.Items[this.comboBoxNB1.SelectedIndex].ToString();
                this.labelIntensityLo.Text = this.comboBoxNB2.Items[this.comboBoxNB2.SelectedIndex].ToString();
                this.labelIntensityHi.Visible = true;
                this.labelIntensityLo.Visible = true;
            }
            else
            {
                // Single-intensity types hide every control used only for two intensities.
                this.comboBoxNB1.Visible = false;
                this.comboBoxNB2.Visible = false;
                this.intensityCombo2.Visible = false;
                this.labelIntensityHi.Visible = false;
                this.labelIntensityLo.Visible = false;
            }
        }

        /// <summary>
        /// Gets called when Selectionindex changes
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void comboBoxNB1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label follows the selection even during loading, before the discard check
            // returns.
            this.labelIntensityHi.Text = this.comboBoxNB1.Items[this.comboBoxNB1.SelectedIndex].ToString();
            if (this.discardNB1Combo || this.isLoading)
                return;
            // A user change in one band removes that frequency from the other band.
            this.ReloadNBCombo(2);
            // The narrow-band change counts as an edit.
            this.PropertyChanged(null, null);
        }

        /// <summary>
        /// Gets called when Selectionindex changes
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void comboBoxNB2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors comboBoxNB1_SelectedIndexChanged for the second band and the Low label.
            this.labelIntensityLo.Text = this.comboBoxNB2.Items[this.comboBoxNB2.SelectedIndex].ToString();
            if (this.discardNB2Combo || this.isLoading)
                return;
            // A user change in the second band rebuilds the first band's combo.
            this.ReloadNBCombo(1);
            this.PropertyChanged(null, null);
        }

        /// <summary>
        /// Applies the pass/refer choice directly to currentProtocol, unlike the other controls,
        /// which are read only by WriteToSettings.
        /// </summary>
        private void checkBoxEnablePassRefer_CheckedChanged(object sender, EventArgs e)
        {
            // Pass/refer can be enabled only after the disclaimer is accepted. Declining unchecks
            // the box, which re-enters this handler with Checked false.
            Disclaimer disclaimer = new Disclaimer(Resources.String_PassReferDisclaimer);
            // The disclaimer is shown only when the box is checked by the user, not while loading
            // and not when it is unchecked.
            if (!this.isLoading && this.checkBoxEnablePassRefer.Checked && disclaimer.ShowDialog(this) != DialogResult.OK)
            {
                this.checkBoxEnablePassRefer.Checked = false;
                return;
            }
            // Also runs during loading, where it writes back the value that was just read.
            this.currentProtocol.EnablePassRefer = this.checkBoxEnablePassRefer.Checked;
            this.PropertyChanged(null, null);
        }

        /// <summary>
        /// A typed name is held in tmpName and reaches the protocol only in AttemptSave.
        /// </summary>
        private void testComboBox_TextUpdate(object sender, EventArgs e)
        {
            // TextUpdate is raised for typed edits, so the name set by code does not reach here.
            if (this.currentProtocol.Name.Trim() != this.testComboBox.Text.Trim())
            {
                // tmpName is kept trimmed, which AttemptSave relies on for its comparisons.
                this.tmpName = this.testComboBox.Text.Trim();
                this.nameChanged = true;
                this.PropertyChanged(null, null);
            }
        }

        /// <summary>
        /// Rebuilds every choice list from licences and the current protocol's choice arrays, and
        /// reloads the montage images. Stored selections are not set here.
        /// </summary>
        private void Reset()
        {
            // Layout is suspended while the lists are rebuilt and resumed at the end.
            this.SuspendLayout();
            // Removes the invalid-licence icons left by the previous protocol.
            this.errorProvider1.Clear();
            this.stimuliTypeCombo.Items.Clear();
            // Licensed stimulus types are added in a fixed order: Click, Chirp, then HILO chirp.
            if (this.licenseHolder.HasClickLicense)
                this.stimuliTypeCombo.Items.Add(ABRISConstants.GetStimuliTypeString(StimuliType.Click, true));
            if (this.licenseHolder.HasChirpLicense)
                this.stimuliTypeCombo.Items.Add(ABRISConstants.GetStimuliTypeString(StimuliType.Chirp, true));
            if (this.licenseHolder.HasHiLoChirpLicense)
                this.stimuliTypeCombo.Items.Add(ABRISConstants.GetStimuliTypeString(StimuliType.HILOChirp, true));
            // The placeholder is shown only for a new protocol when no stimulus licence exists.
            if (this.stimuliTypeCombo.Items.Count == 0 && this.currentProtocol.IsNew)
                this.stimuliTypeCombo.Items.Add(Resources.String_NoStimuliLicenses);
            // Without an intensity licence only the default intensity is offered.
            this.intensityCombo.Items.Clear();
            if (this.licenseHolder.HasIntensityLicense)
            {
                for (int i = 0; i < this.currentProtocol.IntensityChoices.Length; i++)
                    this.intensityCombo.Items.Add(this.currentProtocol.IntensityChoices[i].ToString(CultureInfo.InvariantCulture) + Resources.String_DBnHL);
            }
            else
                this.intensityCombo.Items.Add(ABRISConstants.defaultStimulusIntensity.ToString(CultureInfo.InvariantCulture) + Resources.String_DBnHL);//if no licance load default
            // The residual-noise list is rebuilt from scratch, replacing the designer's fixed
            // items.
            this.comboBoxRNoise.Items.Clear();
            // "Off" is always item 0, ahead of any licensed noise limits.
            this.comboBoxRNoise.Items.Add(Resources.String_Off);
            // Without a licence, only Off is listed.
            if (this.licenseHolder.HasResidualNoiseLicense)
            {
                for (int i = 0; i < this.currentProtocol.ResidualNoiseChoices.Length; i++)
                    this.comboBoxRNoise.Items.Add(this.currentProtocol.ResidualNoiseChoices[i].ToString(CultureInfo.InvariantCulture) + Resources.String_nV);
            }
            this.comboBoxTimeLimit.Items.Clear();
            // Without a time licence only the default limit is offered, shown in whole minutes.
            if (this.licenseHolder.HasTimeLicense)
            {
                for (int i = 0; i < this.currentProtocol.TimeoutChoices.Length; i++)
                {
                    // Choices are stored in seconds and shown in whole minutes using integer
                    // division. For example, 300 becomes "5 min" and 90 becomes "1 min".
                    // WriteToSettings rebuilds the same text to map the selection back, so two
                    // choices within the same minute map to the later one.
                    string tx = (this.currentProtocol.TimeoutChoices[i] / 60).ToString(CultureInfo.InvariantCulture) + Resources.String_min;
                    this.comboBoxTimeLimit.Items.Add(tx);
                }
            }
            else
            {
                this.comboBoxTimeLimit.Items.Add((ABRISConstants.defaultTimeLimit / 60).ToString(CultureInfo.InvariantCulture) + Resources.String_min);
            }
            // Rejection levels need no licence. All of the protocol's choices are listed.
            this.rejectionComboBox.Items.Clear();
            for (int i = 0; i < this.currentProtocol.RejectionLevelChoices.Length; i++)
            {
                // Values use invariant formatting, so WriteToSettings can parse them back with the
                // same culture.
                string tx = Resources.String_PlusMinus + " " + this.currentProtocol.RejectionLevelChoices[i].ToString(CultureInfo.InvariantCulture) + " " + Resources.String_µV;
                this.rejectionComboBox.Items.Add(tx);
            }
            // Electrode positions in the picture data are scaled from a 90-unit height to the box
            // height. With the 60-pixel box the factor is about 0.667, so a point at (45, 30) is
            // drawn near (30, 20). The same factor is used for x and y.
            this.xFactor = this.yFactor = 1.0 * this.pictureBoxMastoid.Height / 90;
            // Default images go to the mastoid box and Montage images to the nape box.
            this.mastoidData = this.settingHolder.GetMainPictureData(ImageType.Default);
            this.napeData = this.settingHolder.GetMainPictureData(ImageType.Montage);
            this.pictureBoxMastoid.Image = this.mastoidData.Image;
            this.pictureBoxNape.Image = this.napeData.Image;
            // Matches the SuspendLayout at the start.
            this.ResumeLayout();
        }

        /// <summary>
        /// Gets all visible protocols and sets current, refresh the drop down box
        /// </summary>
        /// <param name="selectprotocol"></param>
        private void ReloadProtocols(bool selectprotocol)
        {
            // The local list is a working set. Adds, imports and deletes change it until
            // AttemptSave syncs it with the setting holder.
            this.protocols = this.settingHolder.GetVisibleProtocols();
            // Rebuilding with triggerChange true can raise SelectedIndexChanged, which itself
            // loads the selected entry.
            this.UpdateProtocolList(true);
            // Records the selection so the handler treats it as already loaded.
            this.previousProtocolIndex = this.testComboBox.SelectedIndex;
            // When false, only the list is refreshed and currentProtocol is left as it is.
            if (!selectprotocol)
                return;
            // Looked up in the setting holder by Guid, not in the local list.
            this.currentProtocol = this.settingHolder.GetProtocol(this.currentGuid);
            if (this.currentProtocol == null)
            {
                this.currentProtocol = new ProtocolSettings();
                this.currentProtocol.LoadDefault();
                // The fallback has an empty name, so the user must enter one before it can be
                // saved.
                this.currentProtocol.Name = "";
                this.currentProtocol.IsNew = true;
            }
            // Fills the controls from whichever protocol was chosen above.
            this.ReadFromSettings();
        }

        /// <summary>
        /// Returns false if the user cancels discarding. Otherwise dirty edits are dropped by
        /// reloading all protocols from the setting holder.
        /// </summary>
        private bool CheckforChangesPromptAndReload()
        {
            // Only isDirty triggers the prompt. A rename or deletion alone passes without one.
            if (this.isDirty)
            {
                // Cancel keeps the edits and tells the caller to stop.
                if (SuiteMessage.Show(this, this.configuration, ModuleId.Abr, Resources.String_CheckDiscardChange, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    return false;
                // Cleared before the reload so the selection handler does not prompt again.
                this.isDirty = false;
                // Reloads the list and the protocol from the setting holder, which drops local
                // additions, deletions and edits.
                this.ReloadProtocols(true);
            }
            return true;
        }

        /// <summary>
        /// Draws one dot for each electrode role onto a montage picture.
        /// </summary>
        private void PaintElectrodes(Graphics g, MainPictureData mpd)
        {
            // Dot size in pixels. halfSize centres the square on the scaled point.
            int electrodeSize = 4;
            int halfSize = electrodeSize / 2;
            int drawPosX;
            int drawPosY;

            // The pens are used only for their brushes.
            Pen redPen = new Pen(Color.Red);
            Pen bluePen = new Pen(Color.Blue);
            Pen whitePen = new Pen(Color.White);
            Pen blackPen = new Pen(Color.Black);

            // A coordinate of zero or below on either axis means that electrode is not drawn. Each
            // dot is a 4-pixel square centred on the scaled point, and a different colour is used
            // for each electrode role.
            if (mpd.VertexPos.X > 0 && mpd.VertexPos.Y > 0)
            {
                // For example, with the factor 0.667 the point (50, 20) scales to 33.3 and 13.3.
                // The cast truncates them to 33 and 13, and subtracting 2 gives the corner (31,
                // 11).
                drawPosX = (int)(this.xFactor * mpd.VertexPos.X) - halfSize;
                drawPosY = (int)(this.yFactor * mpd.VertexPos.Y) - halfSize;
                Point[] vertices = new[] { new Point(drawPosX, drawPosY), new Point(drawPosX, drawPosY + electrodeSize), new Point(drawPosX + electrodeSize, drawPosY + electrodeSize), new Point(drawPosX + electrodeSize, drawPosY) };
                // FillClosedCurve with tension 1 draws a smooth curve through the four corners, so
                // the dot looks rounded rather than square.
                g.FillClosedCurve(whitePen.Brush, vertices, FillMode.Winding, 1);
            }
            if (mpd.GroundPos.X > 0 && mpd.GroundPos.Y > 0)
            {
                drawPosX = (int)(this.xFactor * mpd.GroundPos.X) - halfSize;
                drawPosY = (int)(this.yFactor * mpd.GroundPos.Y) - halfSize;
                Point[] vertices = new[] { new Point(drawPosX, drawPosY), new Point(drawPosX, drawPosY + electrodeSize), new Point(drawPosX + electrodeSize, drawPosY + electrodeSize), new Point(drawPosX + electrodeSize, drawPosY) };
                g.FillClosedCurve(redPen.Brush, vertices, FillMode.Winding, 1);
            }
            if (mpd.LeftOrMastoidPos.X > 0 && mpd.LeftOrMastoidPos.Y > 0)
            {
                drawPosX = (int)(this.xFactor * mpd.LeftOrMastoidPos.X) - halfSize;
                drawPosY = (int)(this.yFactor * mpd.LeftOrMastoidPos.Y) - halfSize;
                Point[] vertices = new[] { new Point(drawPosX, drawPosY), new Point(drawPosX, drawPosY + electrodeSize), new Point(drawPosX + electrodeSize, drawPosY + electrodeSize), new Point(drawPosX + electrodeSize, drawPosY) };
                g.FillClosedCurve(bluePen.Brush, vertices, FillMode.Winding, 1);
            }
            if (mpd.RightPos.X > 0 && mpd.RightPos.Y > 0)
            {
                drawPosX = (int)(this.xFactor * mpd.RightPos.X) - halfSize;
                drawPosY = (int)(this.yFactor * mpd.RightPos.Y) - halfSize;
                Point[] vertices = new[] { new Point(drawPosX, drawPosY), new Point(drawPosX, drawPosY + electrodeSize), new Point(drawPosX + electrodeSize, drawPosY + electrodeSize), new Point(drawPosX + electrodeSize, drawPosY) };
                g.FillClosedCurve(blackPen.Brush, vertices, FillMode.Winding, 1);
            }
        }

        /// <summary>
        /// Makes the setting holder's visible protocols match the local list. Local-only protocols
        /// are added and marked not new, and holder protocols missing locally are removed. This is
        /// how Delete is persisted.
        /// </summary>
        private void UpdateGlocalProtocolList()
        {
            // Takes the setting holder's current visible protocols to compare against the local
            // list.
            List<IAbrisProtocolSettings> setProtocols = this.testManager.SettingHolderObj.GetVisibleProtocols();
            foreach (IAbrisProtocolSettings protocol in this.protocols)
            {
                // Protocols that exist only locally, from New or Import, are added to the setting
                // holder.
                if (!this.testManager.SettingHolderObj.ContainsProtocol(setProtocols, protocol))
                {
                    // Cleared so WriteToSettings does not add the same protocol a second time.
                    protocol.IsNew = false;
                    this.testManager.SettingHolderObj.AddProtocol(protocol);
                }
            }
            // Holder protocols missing from the local list are the ones deleted in this dialog.
            foreach (IAbrisProtocolSettings protocol in setProtocols)
            {
                if (!this.testManager.SettingHolderObj.ContainsProtocol(this.protocols, protocol))
                    this.testManager.SettingHolderObj.RemoveProtocol(protocol);
            }
        }

        /// <summary>
        /// Rebuilds the name list from protocols and reselects the entry whose Guid equals
        /// currentGuid, falling back to the first entry. Default protocols can never be deleted or
        /// exported.
        /// </summary>
        private void UpdateProtocolList(bool triggerChange)
        {
            // Reset so that a Guid missing from the list is detected.
            this.protocolIndex = -1;
            this.testComboBox.Items.Clear();
            for (int i = 0; i < this.protocols.Count; i++)
            {
                this.testComboBox.Items.Add(this.protocols[i].Name);
                // The entry whose Guid matches currentGuid becomes the one to select.
                if (this.currentGuid == this.protocols[i].GuidString)
                    this.protocolIndex = i;
            }
            // When triggerChange is false, the SelectedIndexChanged raised by the SelectedIndex
            // assignment below is swallowed. This leaves the current protocol and the edited
            // controls untouched.
            this.indexChanging = !triggerChange;
            // A found protocol starts with Delete and Export enabled. The Default check below can
            // turn them off again.
            if (this.protocolIndex >= 0)
            {
                this.testComboBox.SelectedIndex = this.protocolIndex;
                this.exportButton.Enabled = true;
                this.deleteButton.Enabled = true;
            }
            else
            {
                // The first entry is the fallback when currentGuid is not in the list.
                if (this.protocols.Count > 0)
                {
                    this.protocolIndex = 0;
                    this.testComboBox.SelectedIndex = 0;
                }
                else
                    return;
            }
            // Read-only entries use the list style, so their name cannot be edited.
            if (this.protocols[this.testComboBox.SelectedIndex].ReadOnly)
                this.testComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            else
                this.testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            // ReadOnly reads currentProtocol, so it is skipped before any protocol exists.
            if (this.currentProtocol != null)
                this.ReadOnly(this.protocols[this.testComboBox.SelectedIndex].ReadOnly);
            // Default protocols can never be deleted or exported.
            if (this.protocols[this.testComboBox.SelectedIndex].ProtocolType == ProtocolType.Default)
            {
                this.deleteButton.Enabled = false;
                this.exportButton.Enabled = false;
            }
        }

        /// <summary>
        /// Fills every control from currentProtocol. Reset runs first and rebuilds the item lists.
        /// isLoading suppresses PropertyChanged while the controls are set, and the earlier value
        /// is restored at the end so nested calls do not clear it too early.
        /// </summary>
        private void ReadFromSettings()
        {
            // Rebuilds all item lists first, because the selections below index into them.
            this.Reset();
            bool oldLoading = this.isLoading;
            this.isLoading = true;
            // Starts tmpName from the stored name, so a save without typing keeps that name.
            this.tmpName = this.currentProtocol.Name;
            int index = 0;
            // If the stored stimulus type is not among the licensed items, it is appended with an
            // invalid suffix and flagged. The protocol can still be shown, but WriteToSettings
            // cannot map that item back.
            this.stimuliTypeCombo.SelectedIndex = -1;
            // Each item is compared in turn. If several match, the last one is selected.
            foreach (string stimuliType in this.stimuliTypeCombo.Items)
            {
                if (stimuliType == ABRISConstants.GetStimuliTypeString(this.currentProtocol.Stimulitype, true))
                    this.stimuliTypeCombo.SelectedIndex = index;
                index++;
            }
            if (this.stimuliTypeCombo.SelectedIndex == -1)
            {
                // Items.Add returns the index of the appended entry, which is then selected.
                index = this.stimuliTypeCombo.Items.Add(ABRISConstants.GetStimuliTypeString(this.currentProtocol.Stimulitype, true) + Resources.String_Invalid);
                this.errorProvider1.SetError(this.stimuliTypeCombo, Resources.String_MissingLicense);
                this.stimuliTypeCombo.SelectedIndex = index;
            }
            // Each call also rebuilds the opposite combo, so the two bands exclude each other's
            // frequency.
            this.SetNBFreq(1, this.currentProtocol.NbFrequency1, true);
            this.SetNBFreq(2, this.currentProtocol.NbFrequency2, true);
            // Called directly so the narrow-band and low/high controls are shown or hidden to
            // match the loaded type.
            this.stimuliTypeCombo_SelectionChangeCommitted(null, null);
            // Without a licence, item 0 is the default intensity.
            if (!this.licenseHolder.HasIntensityLicense)
            {
                index = 0;
                // Without an intensity licence, only the default intensity is listed. Any other
                // stored value is appended as invalid and selected in both combos.
                if (this.currentProtocol.Intensity1 != ABRISConstants.defaultStimulusIntensity)
                {
                    index = this.intensityCombo.Items.Add(this.currentProtocol.Intensity1.ToString(CultureInfo.InvariantCulture) + Resources.String_DBnHL + Resources.String_Invalid);
                    this.errorProvider1.SetError(this.intensityCombo, Resources.String_MissingLicense);
                }
                this.intensityCombo.SelectedIndex = index;
                this.intensityCombo2.SelectedIndex = index;
            }
            else
            {
                // Items were added in IntensityChoices order, so the choice position is also the
                // combo index.
                for (int i = 0; i < this.currentProtocol.IntensityChoices.Length; i++)
                {
                    if (this.currentProtocol.Intensity1 == this.currentProtocol.IntensityChoices[i])
                        this.intensityCombo.SelectedIndex = i;
                    if (this.currentProtocol.Intensity2 == this.currentProtocol.IntensityChoices[i])
                        this.intensityCombo2.SelectedIndex = i;
                }
                // A second intensity that matches no choice falls back to the first one.
                if (this.intensityCombo2.SelectedIndex < 0)
                    this.intensityCombo2.SelectedIndex = this.intensityCombo.SelectedIndex;
            }
            // Items follow RejectionLevelChoices order, so i is the combo index.
            for (int i = 0; i < this.currentProtocol.RejectionLevelChoices.Length; i++)
            {
                // Math.Abs(a - b) <= 0 holds only for exact equality. A rejection level not in the
                // choices leaves the combo unselected.
                if (Math.Abs(this.currentProtocol.RejectionLevel - this.currentProtocol.RejectionLevelChoices[i]) <= 0)
                    this.rejectionComboBox.SelectedIndex = i;
            }
            // Check boxes and radio buttons are set directly from the stored flags.
            this.checkBoxShowRejectButtons.Checked = this.currentProtocol.AllowRejectionLevelChange;
            this.checkBoxEnablePassRefer.Checked = this.currentProtocol.EnablePassRefer;
            this.radioButtonNape.Checked = this.currentProtocol.TestSimultaniously;
            this.radioButtonMastoid.Checked = !this.currentProtocol.TestSimultaniously;
            // Cleared first so a hidden box never keeps an old checked state.
            this.checkBoxAutoStart.Checked = false;
            // Auto start is offered only when either transducer is BPHN. Otherwise it is hidden
            // and left unchecked.
            if (this.settingHolder.GeneralSettings.LeftTransducer.transducer == TransducerType.BPHN || this.settingHolder.GeneralSettings.RightTransducer.transducer == TransducerType.BPHN)
            {
                this.checkBoxAutoStart.Visible = true;
                this.checkBoxAutoStart.Checked = this.currentProtocol.AutoStart;
            }
            else
                this.checkBoxAutoStart.Visible = false;
            // A residual noise limit of 0 means "Off", which is always item 0.
            if (this.currentProtocol.ResidualNoiseLimit == 0)
            {
                this.comboBoxRNoise.SelectedIndex = 0;
            }
            else
            if (!this.licenseHolder.HasResidualNoiseLicense)
            {
                // Without a licence, a non-zero stored limit is appended as invalid and flagged.
                index = this.comboBoxRNoise.Items.Add(this.currentProtocol.ResidualNoiseLimit.ToString(CultureInfo.InvariantCulture) + Resources.String_nV + Resources.String_Invalid);
                this.comboBoxRNoise.SelectedIndex = index;
                this.errorProvider1.SetError(this.comboBoxRNoise, Resources.String_MissingLicense);
            }
            else
            {
                // i + 1 skips the Off entry at index 0.
                for (int i = 0; i < this.currentProtocol.ResidualNoiseChoices.Length; i++)
                {
                    if (this.currentProtocol.ResidualNoiseLimit == this.currentProtocol.ResidualNoiseChoices[i])
                        this.comboBoxRNoise.SelectedIndex = i + 1;
                }
            }
            // Without a time licence, index 0 is the default limit.
            if (!this.licenseHolder.HasTimeLicense)
            {
                index = 0;
                if (this.currentProtocol.TimeOutSeconds != ABRISConstants.defaultTimeLimit)
                {
                    string tx = (this.currentProtocol.TimeOutSeconds / 60).ToString(CultureInfo.InvariantCulture) + Resources.String_min + Resources.String_Invalid;
                    index = this.comboBoxTimeLimit.Items.Add(tx);
                    this.errorProvider1.SetError(this.comboBoxTimeLimit, Resources.String_MissingLicense);
                    this.errorProvider1.SetIconAlignment(this.comboBoxTimeLimit, ErrorIconAlignment.MiddleLeft);
                }
                // Selects the default, or the appended invalid entry when the stored value
                // differs.
                this.comboBoxTimeLimit.SelectedIndex = index;
            }
            else
            {
                // A stored timeout not in the choices leaves the combo unselected.
                for (int i = 0; i < this.currentProtocol.TimeoutChoices.Length; i++)
                {
                    if (this.currentProtocol.TimeOutSeconds == this.currentProtocol.TimeoutChoices[i])
                        this.comboBoxTimeLimit.SelectedIndex = i;
                }
            }

            // Exactly one radio button of each pair is set, which clears the other.
            if (this.currentProtocol.ShowDetectionAsCurve)
                this.radioButtonDetectionCurve.Checked = true;
            else
                this.radioButtonDetectionBar.Checked = true;
            if (this.currentProtocol.ShowEegAsCurve)
                this.radioButtonRejectionCurve.Checked = true;
            else
                this.radioButtonRejectionBar.Checked = true;
            // Repeats the label logic of the selection handler, which runs before the narrow-band
            // selections are final.
            if (this.stimuliTypeCombo.Items[this.stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.HILOChirp, true))
            {
                this.labelIntensityLo.Text = Resources.String_Low;
                this.labelIntensityHi.Text = Resources.String_High;
                this.labelIntensityHi.Visible = true;
                this.labelIntensityLo.Visible = true;
            }
            else
            if (this.stimuliTypeCombo.Items[this.stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.NarrowBand, true))
            {
                this.labelIntensityHi.Text = this.comboBoxNB1.Items[this.comboBoxNB1.SelectedIndex].ToString();
                this.labelIntensityLo.Text = this.comboBoxNB2.Items[this.comboBoxNB2.SelectedIndex].ToString();
                this.labelIntensityHi.Visible = true;
                this.labelIntensityLo.Visible = true;
            }
            else
            {
                this.labelIntensityHi.Visible = false;
                this.labelIntensityLo.Visible = false;
            }
            // Enables or disables the controls for the loaded protocol's read-only and Default
            // state.
            this.ReadOnly(this.currentProtocol.ReadOnly);
            // Restores the previous value rather than setting false, so a nested call leaves an
            // outer load in progress.
            this.isLoading = oldLoading;
        }

        /// <summary>
        /// Maps each control's selected text back to a protocol value. It returns false when a
        /// selection matches no known choice, and fields are written in order as they are mapped.
        /// </summary>
        private bool WriteToSettings(string name)
        {
            // Every write gives the protocol a fresh Guid. currentGuid follows it so that
            // UpdateProtocolList below can still find and select the entry.
            this.currentProtocol.Guid = Guid.NewGuid();
            this.currentGuid = this.currentProtocol.GuidString;
            this.currentProtocol.Name = name;
            // Items with the invalid suffix match none of these strings, so they end in the false
            // return below.
            if (this.stimuliTypeCombo.Items[this.stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.Chirp, true))
                this.currentProtocol.Stimulitype = StimuliType.Chirp;
            else
            if (this.stimuliTypeCombo.Items[this.stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.HILOChirp, true))
                this.currentProtocol.Stimulitype = StimuliType.HILOChirp;
            else
            if (this.stimuliTypeCombo.Items[this.stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.Click, true))
                this.currentProtocol.Stimulitype = StimuliType.Click;
            else
            if (this.stimuliTypeCombo.Items[this.stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.NarrowBand, true))
                this.currentProtocol.Stimulitype = StimuliType.NarrowBand;
            else
                return false;
            // An empty narrow-band combo gives 0 through GetNBFreq.
            this.currentProtocol.NbFrequency1 = this.GetNBFreq(1);
            this.currentProtocol.NbFrequency2 = this.GetNBFreq(2);
            // Zero is a sentinel for "no listed choice matched the selection". This happens, for
            // example, when an entry marked invalid is selected, and the save then fails without a
            // message.
            this.currentProtocol.Intensity1 = 0;
            // Both intensities are matched against the same rebuilt text. Intensity2 keeps its old
            // value when the second combo matches nothing.
            foreach (int inten in this.currentProtocol.IntensityChoices)
            {
                if (this.intensityCombo.Items[this.intensityCombo.SelectedIndex].ToString() == (inten.ToString(CultureInfo.InvariantCulture) + Resources.String_DBnHL))
                    this.currentProtocol.Intensity1 = inten;
                if (this.intensityCombo2.Items[this.intensityCombo2.SelectedIndex].ToString() == (inten.ToString(CultureInfo.InvariantCulture) + Resources.String_DBnHL))
                    this.currentProtocol.Intensity2 = inten;
            }
            if (this.currentProtocol.Intensity1 == 0)
                return false;
            // Only HILO chirp and narrow band use two intensities. Every other type stores the
            // first intensity twice.
            if (this.currentProtocol.Stimulitype != StimuliType.HILOChirp && this.currentProtocol.Stimulitype != StimuliType.NarrowBand)
                this.currentProtocol.Intensity2 = this.currentProtocol.Intensity1;
            // The text of the selected rejection item, for example a plus-minus sign, a space, the
            // value, a space and µV.
            string rejString = this.rejectionComboBox.Text;
            // Parses the number out of the shown text, built as PlusMinus + " " + value + " " +
            // µV. It drops the first two and the last three characters. For example, "± 40 µV"
            // becomes "40". This only works while those resource strings keep that length. With
            // shorter text the stored rejection level stays unchanged.
            if (rejString.Length > 5) // Make sure there are more chars than <+- µV>
            {
                // Drops the sign and the space that follows it.
                rejString = rejString.Substring(2, rejString.Length - 2); //Remove first part 
                rejString = rejString.Substring(0, rejString.Length - 3); //Remove last part
                // Invariant culture matches the invariant formatting used when the items were
                // added in Reset.
                double rejectionLevel = Convert.ToDouble(rejString, CultureInfo.InvariantCulture);
                this.currentProtocol.RejectionLevel = rejectionLevel;
            }
            // Check boxes and radio buttons map directly onto the protocol flags.
            this.currentProtocol.AllowRejectionLevelChange = this.checkBoxShowRejectButtons.Checked;
            this.currentProtocol.TestSimultaniously = this.radioButtonNape.Checked;
            this.currentProtocol.AutoStart = this.checkBoxAutoStart.Checked;
            // -1 is the no-match sentinel. Index 0 is always the "Off" item, which is stored as 0.
            // Any other unmatched item, such as an entry marked invalid, makes the save fail.
            this.currentProtocol.ResidualNoiseLimit = -1;
            // Matched by rebuilding each choice's display text.
            foreach (int noise in this.currentProtocol.ResidualNoiseChoices)
            {
                if (this.comboBoxRNoise.Items[this.comboBoxRNoise.SelectedIndex].ToString() == (noise.ToString(CultureInfo.InvariantCulture) + Resources.String_nV))
                    this.currentProtocol.ResidualNoiseLimit = noise;
            }
            if (this.currentProtocol.ResidualNoiseLimit == -1)
            {
                if (this.comboBoxRNoise.SelectedIndex == 0)
                    this.currentProtocol.ResidualNoiseLimit = 0;
                else
                    return false;
            }
            // A timeout of zero means no choice matched, so the save is refused.
            this.currentProtocol.TimeOutSeconds = 0;
            foreach (int time in this.currentProtocol.TimeoutChoices)
            {
                // For example, 300 seconds rebuilds "5" plus the minute text, the same string that
                // Reset listed.
                string tx = (time / 60).ToString(CultureInfo.InvariantCulture) + Resources.String_min;
                if (this.comboBoxTimeLimit.Items[this.comboBoxTimeLimit.SelectedIndex].ToString() == tx)
                    this.currentProtocol.TimeOutSeconds = time;
            }
            if (this.currentProtocol.TimeOutSeconds == 0)
                return false;
            // Only the Curve radio buttons are read. Bar is the unchecked alternative.
            this.currentProtocol.ShowDetectionAsCurve = this.radioButtonDetectionCurve.Checked;
            this.currentProtocol.ShowEegAsCurve = this.radioButtonRejectionCurve.Checked;
            // A new protocol is added to the setting holder only once, on its first successful
            // write. Clearing IsNew stops it from being added again on a later Apply.
            if (this.currentProtocol.IsNew)
            {
                // IsNew is cleared before adding, so a later write does not add the protocol
                // again.
                this.currentProtocol.IsNew = false;
                this.settingHolder.AddProtocol(this.currentProtocol);
            }
            // The write succeeded, so the edit and rename flags are cleared and Apply is disabled.
            this.isDirty = false;
            this.nameChanged = false;
            this.buttonApply.Enabled = false;
            // Rebuilds the names so a rename appears. The new Guid in currentGuid selects the same
            // entry.
            this.UpdateProtocolList(true);
            return true;
        }

        /// <summary>
        /// Reads the selected band frequency in Hz from the chosen combo: index 2 means the second
        /// combo, any other value the first.
        /// </summary>
        private int GetNBFreq(int index)
        {
            ComboBox nbcombo;
            if (index == 2)
                nbcombo = this.comboBoxNB2;
            else
                nbcombo = this.comboBoxNB1;
            if (nbcombo.SelectedItem == null)
                return 0;
            // Only the first character of the item text is read, so this relies on every item
            // starting with a single digit. For example, "4 kHz" gives '4', which becomes 4000.
            // Returns 0 when nothing is selected, which callers treat as no frequency.
            string firstDigit = new string(nbcombo.SelectedItem.ToString()[0], 1);
            // Convert.ToInt16 parses the single digit, and multiplying by 1000 turns kHz into Hz.
            return 1000 * Convert.ToInt16(firstDigit);
        }

        /// <summary>
        /// Selects the item of the chosen combo whose leading digit equals freq in kHz, then
        /// optionally rebuilds the other combo.
        /// </summary>
        private void SetNBFreq(int index, int freq, bool reload)
        {
            // Whole kHz value to compare with each item's leading digit. For example, 2000 gives
            // 2. If no item matches, the current selection is left as it is.
            int freqKHz = freq / 1000;
            int combofreq;
            ComboBox nbcombo;
            if (index == 2)
                nbcombo = this.comboBoxNB2;
            else
                nbcombo = this.comboBoxNB1;
            for (int i = 0; i < nbcombo.Items.Count; i++)
            {
                // Parses each item's first character as a whole number of kHz.
                combofreq = Convert.ToInt16(new string(nbcombo.Items[i].ToString()[0], 1));
                if (freqKHz == combofreq)
                {
                    // Programmatic selection raises SelectedIndexChanged, so the discard flag
                    // keeps that event from reloading the other combo and marking the protocol
                    // dirty.
                    if (index == 1)
                        this.discardNB1Combo = true;
                    if (index == 2)
                        this.discardNB2Combo = true;
                    // The first matching item is selected and the search stops.
                    nbcombo.SelectedIndex = i;
                    if (index == 1)
                        this.discardNB1Combo = false;
                    if (index == 2)
                        this.discardNB2Combo = false;
                    break;
                }
            }
            // When reload is true, the opposite combo is rebuilt so it excludes the frequency just
            // set. ReloadNBCombo calls back here with reload false, which ends the recursion.
            if (index == 1 & reload)
                this.ReloadNBCombo(2);
            if (index == 2 & reload)
                this.ReloadNBCombo(1);
        }

        /// <summary>
        /// Rebuilds one narrow-band combo so it leaves out the frequency chosen in the other one,
        /// which keeps the two bands from ever being equal. For example, if NB1 is 2 kHz, NB2 is
        /// refilled with 1 kHz and 4 kHz only. The previous choice is captured before the Clear and
        /// selected again if it is still offered. While this runs, the discard flag stops the
        /// SelectedIndexChanged handler from reloading back and forth.
        /// </summary>
        private void ReloadNBCombo(int index)
        {
            // The opposite combo, whose frequency must be left out.
            int otherIndex = 1;
            if (index == 1)
                otherIndex = 2;
            // Read before the Clear below, while the other combo still holds its selection.
            int otherFreq = this.GetNBFreq(otherIndex);
            ComboBox nbcombo;
            if (index == 2)
                nbcombo = this.comboBoxNB2;
            else
                nbcombo = this.comboBoxNB1;
            int newselect;
            newselect = this.GetNBFreq(index);
            nbcombo.Items.Clear();
            // Each frequency is added unless the other band uses it. This gives two items
            // normally, or all three when the other band has no selection.
            if (otherFreq != 1000)
                nbcombo.Items.Add("1 " + Resources.String_kHz);
            if (otherFreq != 2000)
                nbcombo.Items.Add("2 " + Resources.String_kHz);
            if (otherFreq != 4000)
                nbcombo.Items.Add("4 " + Resources.String_kHz);
            // Guards the rebuild, since the Clear and the reselection both change the index.
            if (index == 1)
                this.discardNB1Combo = true;
            if (index == 2)
                this.discardNB2Combo = true;
            // reload false stops SetNBFreq from rebuilding the other combo in turn.
            this.SetNBFreq(index, newselect, false);
            if (index == 1)
                this.discardNB1Combo = false;
            if (index == 2)
                this.discardNB2Combo = false;
        }

        /// <summary>
        /// Make all the combos and controls read only if user does not have the right to write
        /// </summary>
        public void ReadOnly(bool readOnly)
        {
            // Controls can be edited only for non-default, non-read-only protocols.
            bool enable = !((this.currentProtocol.ProtocolType == ProtocolType.Default) | readOnly);
            // Every setting control follows the same enable flag.
            this.stimuliTypeCombo.Enabled = enable;
            this.intensityCombo.Enabled = enable;
            this.intensityCombo2.Enabled = enable;
            this.comboBoxRNoise.Enabled = enable;
            this.comboBoxTimeLimit.Enabled = enable;
            this.comboBoxNB1.Enabled = enable;
            this.comboBoxNB2.Enabled = enable;
            this.checkBoxAutoStart.Enabled = enable;
            this.radioButtonNape.Enabled = enable;
            this.radioButtonMastoid.Enabled = enable;
            this.checkBoxEnablePassRefer.Enabled = enable;
            this.checkBoxShowRejectButtons.Enabled = enable;
            this.rejectionComboBox.Enabled = enable;
            this.radioButtonRejectionBar.Enabled = enable;
            this.radioButtonRejectionCurve.Enabled = enable;
            this.radioButtonDetectionBar.Enabled = enable;
            this.radioButtonDetectionCurve.Enabled = enable;
            // Changing the print template counts as an edit, so it follows the same rule.
            this.printWizardButton.Enabled = enable;
            // Delete and export stay available for any non-default protocol, even a read-only one.
            if (this.currentProtocol.ProtocolType != ProtocolType.Default)
                enable = true;
            // Read-only custom protocols keep Delete and Export. Default protocols lose them.
            this.deleteButton.Enabled = enable;
            this.exportButton.Enabled = enable;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer-built layout. UpdateResources replaces its texts, and Reset replaces the item
        /// lists of every combo it clears; intensityCombo2 keeps the items set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOK = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.groupBoxProtocols = new ZALNERO.Common.UI.GroupBox();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.testComboBox = new ZALNERO.Common.UI.ComboBox();
            this.printWizardButton = new ZALNERO.Common.UI.Button();
            this.deleteButton = new ZALNERO.Common.UI.Button();
            this.importButton = new ZALNERO.Common.UI.Button();
            this.newButton = new ZALNERO.Common.UI.Button();
            this.exportButton = new ZALNERO.Common.UI.Button();
            this.groupBoxTestConditions = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxEnablePassRefer = new ZALNERO.Common.UI.CheckBox();
            this.label7 = new ZALNERO.Common.UI.Label();
            this.label6 = new ZALNERO.Common.UI.Label();
            this.label5 = new ZALNERO.Common.UI.Label();
            this.label4 = new ZALNERO.Common.UI.Label();
            this.pictureBoxNape = new System.Windows.Forms.PictureBox();
            this.pictureBoxMastoid = new System.Windows.Forms.PictureBox();
            this.radioButtonNape = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonMastoid = new ZALNERO.Common.UI.RadioButton();
            this.checkBoxAutoStart = new ZALNERO.Common.UI.CheckBox();
            this.groupBoxStimuliType = new ZALNERO.Common.UI.GroupBox();
            this.comboBoxNB2 = new ZALNERO.Common.UI.ComboBox();
            this.comboBoxNB1 = new ZALNERO.Common.UI.ComboBox();
            this.stimuliTypeCombo = new ZALNERO.Common.UI.ComboBox();
            this.groupBoxRejectionLevel = new ZALNERO.Common.UI.GroupBox();
            this.rejectionComboBox = new ZALNERO.Common.UI.ComboBox();
            this.groupBoxGraphicSettings = new ZALNERO.Common.UI.GroupBox();
            this.label8 = new ZALNERO.Common.UI.Label();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.radioButtonDetectionCurve = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonDetectionBar = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonRejectionBar = new ZALNERO.Common.UI.RadioButton();
            this.checkBoxShowRejectButtons = new ZALNERO.Common.UI.CheckBox();
            this.radioButtonRejectionCurve = new ZALNERO.Common.UI.RadioButton();
            this.groupBoxStimuliIntensity = new ZALNERO.Common.UI.GroupBox();
            this.labelIntensityLo = new ZALNERO.Common.UI.Label();
            this.labelIntensityHi = new ZALNERO.Common.UI.Label();
            this.intensityCombo2 = new ZALNERO.Common.UI.ComboBox();
            this.intensityCombo = new ZALNERO.Common.UI.ComboBox();
            this.groupBoxStopCriteria = new ZALNERO.Common.UI.GroupBox();
            this.labelRNoise = new ZALNERO.Common.UI.Label();
            this.comboBoxRNoise = new ZALNERO.Common.UI.ComboBox();
            this.labelTimeLimit = new ZALNERO.Common.UI.Label();
            this.comboBoxTimeLimit = new ZALNERO.Common.UI.ComboBox();
            this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ExportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.buttonApply = new ZALNERO.Common.UI.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBoxProtocols.SuspendLayout();
            this.groupBoxTestConditions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMastoid)).BeginInit();
            this.groupBoxStimuliType.SuspendLayout();
            this.groupBoxRejectionLevel.SuspendLayout();
            this.groupBoxGraphicSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxStimuliIntensity.SuspendLayout();
            this.groupBoxStopCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Enabled = false;
            this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOK.Location = new System.Drawing.Point(298, 626);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 28);
            this.buttonOK.TabIndex = 34;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(399, 626);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 28);
            this.buttonCancel.TabIndex = 35;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxProtocols
            // 
            this.groupBoxProtocols.CaptionFormat = ZALNERO.Common.UI.Wrap.No;
            this.groupBoxProtocols.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxProtocols.Controls.Add(this.label3);
            this.groupBoxProtocols.Controls.Add(this.testComboBox);
            this.groupBoxProtocols.Controls.Add(this.printWizardButton);
            this.groupBoxProtocols.Controls.Add(this.deleteButton);
            this.groupBoxProtocols.Controls.Add(this.importButton);
            this.groupBoxProtocols.Controls.Add(this.newButton);
            this.groupBoxProtocols.Controls.Add(this.exportButton);
            this.groupBoxProtocols.Controls.Add(this.groupBoxTestConditions);
            this.groupBoxProtocols.Controls.Add(this.groupBoxStimuliType);
            this.groupBoxProtocols.Controls.Add(this.groupBoxRejectionLevel);
            this.groupBoxProtocols.Controls.Add(this.groupBoxGraphicSettings);
            this.groupBoxProtocols.Controls.Add(this.groupBoxStimuliIntensity);
            this.groupBoxProtocols.Controls.Add(this.groupBoxStopCriteria);
            this.groupBoxProtocols.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxProtocols.Location = new System.Drawing.Point(3, 14);
            this.groupBoxProtocols.MakeRoomForImage = false;
            this.groupBoxProtocols.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxProtocols.Name = "groupBoxProtocols";
            this.groupBoxProtocols.Size = new System.Drawing.Size(627, 606);
            this.groupBoxProtocols.TabIndex = 36;
            this.groupBoxProtocols.TabStop = false;
            this.groupBoxProtocols.Text = "Protocols";
            // 
            // label3
            // 
            this.label3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label3.BorderWidth = 1F;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(19, 51);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Size = new System.Drawing.Size(106, 13);
            this.label3.SubIndicatorItem01 = true;
            this.label3.SubText = "";
            this.label3.SubTextColor = System.Drawing.Color.DarkGray;
            this.label3.TabIndex = 59;
            this.label3.Text = "Selected protocol:";
            // 
            // testComboBox
            // 
            this.testComboBox.AllowDrop = true;
            this.testComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.testComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.testComboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.testComboBox.IntegralHeight = false;
            this.testComboBox.ItemHeight = 16;
            this.testComboBox.Location = new System.Drawing.Point(126, 47);
            this.testComboBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.testComboBox.MaxLength = 100;
            this.testComboBox.Name = "testComboBox";
            this.testComboBox.Size = new System.Drawing.Size(208, 22);
            this.testComboBox.TabIndex = 54;
            this.testComboBox.SelectedIndexChanged += new System.EventHandler(this.testComboBox_SelectedIndexChanged);
            this.testComboBox.TextUpdate += new System.EventHandler(this.testComboBox_TextUpdate);
            // 
            // printWizardButton
            // 
            this.printWizardButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.printWizardButton.Location = new System.Drawing.Point(396, 570);
            this.printWizardButton.Name = "printWizardButton";
            this.printWizardButton.Size = new System.Drawing.Size(202, 28);
            this.printWizardButton.TabIndex = 60;
            this.printWizardButton.Text = "&Print wizard";
            this.printWizardButton.Click += new System.EventHandler(this.printWizardButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Enabled = false;
            this.deleteButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.deleteButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.deleteButton.Location = new System.Drawing.Point(488, 73);
            this.deleteButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(110, 28);
            this.deleteButton.TabIndex = 56;
            this.deleteButton.Text = "&Delete";
            this.deleteButton.Click += new System.EventHandler(this.removeProtocolButton_Click);
            // 
            // importButton
            // 
            this.importButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.importButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.importButton.Location = new System.Drawing.Point(377, 41);
            this.importButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(110, 28);
            this.importButton.TabIndex = 58;
            this.importButton.Text = "&Import";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // newButton
            // 
            this.newButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.newButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.newButton.Location = new System.Drawing.Point(377, 73);
            this.newButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(110, 28);
            this.newButton.TabIndex = 55;
            this.newButton.Text = "&New";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // exportButton
            // 
            this.exportButton.Enabled = false;
            this.exportButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.exportButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.exportButton.Location = new System.Drawing.Point(488, 41);
            this.exportButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(110, 28);
            this.exportButton.TabIndex = 57;
            this.exportButton.Text = "&Export";
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // groupBoxTestConditions
            // 
            this.groupBoxTestConditions.CaptionFormat = ZALNERO.Common.UI.Wrap.No;
            this.groupBoxTestConditions.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxTestConditions.Controls.Add(this.checkBoxEnablePassRefer);
            this.groupBoxTestConditions.Controls.Add(this.label7);
            this.groupBoxTestConditions.Controls.Add(this.label6);
            this.groupBoxTestConditions.Controls.Add(this.label5);
            this.groupBoxTestConditions.Controls.Add(this.label4);
            this.groupBoxTestConditions.Controls.Add(this.pictureBoxNape);
            this.groupBoxTestConditions.Controls.Add(this.pictureBoxMastoid);
            this.groupBoxTestConditions.Controls.Add(this.radioButtonNape);
            this.groupBoxTestConditions.Controls.Add(this.radioButtonMastoid);
            this.groupBoxTestConditions.Controls.Add(this.checkBoxAutoStart);
            this.groupBoxTestConditions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxTestConditions.Location = new System.Drawing.Point(29, 291);
            this.groupBoxTestConditions.MakeRoomForImage = false;
            this.groupBoxTestConditions.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxTestConditions.Name = "groupBoxTestConditions";
            this.groupBoxTestConditions.Size = new System.Drawing.Size(569, 169);
            this.groupBoxTestConditions.TabIndex = 23;
            this.groupBoxTestConditions.TabStop = false;
            this.groupBoxTestConditions.Text = "Test conditions";
            // 
            // checkBoxEnablePassRefer
            // 
            this.checkBoxEnablePassRefer.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxEnablePassRefer.AutoSize = true;
            this.checkBoxEnablePassRefer.ForeColor = System.Drawing.Color.White;
            this.checkBoxEnablePassRefer.Image = null;
            this.checkBoxEnablePassRefer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxEnablePassRefer.Location = new System.Drawing.Point(18, 37);
            this.checkBoxEnablePassRefer.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxEnablePassRefer.Name = "checkBoxEnablePassRefer";
            this.checkBoxEnablePassRefer.Size = new System.Drawing.Size(120, 20);
            this.checkBoxEnablePassRefer.TabIndex = 27;
            this.checkBoxEnablePassRefer.Text = "Enable Pass/Refer";
            this.checkBoxEnablePassRefer.UseVisualStyleBackColor = true;
            this.checkBoxEnablePassRefer.CheckedChanged += new System.EventHandler(this.checkBoxEnablePassRefer_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label7.BorderWidth = 1F;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(400, 127);
            this.label7.Name = "label7";
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label7.Size = new System.Drawing.Size(161, 14);
            this.label7.SubIndicatorItem01 = true;
            this.label7.SubText = "";
            this.label7.SubTextColor = System.Drawing.Color.DarkGray;
            this.label7.TabIndex = 41;
            this.label7.Text = "(Simultaneous binaural testing)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label6.BorderWidth = 1F;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(400, 66);
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label6.Size = new System.Drawing.Size(96, 14);
            this.label6.SubIndicatorItem01 = true;
            this.label6.SubText = "";
            this.label6.SubTextColor = System.Drawing.Color.DarkGray;
            this.label6.TabIndex = 40;
            this.label6.Text = "(Monaural testing)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.BorderWidth = 1F;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(400, 113);
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.Size = new System.Drawing.Size(77, 14);
            this.label5.SubIndicatorItem01 = true;
            this.label5.SubText = "";
            this.label5.SubTextColor = System.Drawing.Color.DarkGray;
            this.label5.TabIndex = 39;
            this.label5.Text = "Nape montage";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.BorderWidth = 1F;
            this.label4.Location = new System.Drawing.Point(400, 52);
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Size = new System.Drawing.Size(90, 14);
            this.label4.SubIndicatorItem01 = true;
            this.label4.SubText = "";
            this.label4.SubTextColor = System.Drawing.Color.DarkGray;
            this.label4.TabIndex = 38;
            this.label4.Text = "Mastoid montage";
            // 
            // pictureBoxNape
            // 
            this.pictureBoxNape.BackColor = System.Drawing.Color.Black;
            this.pictureBoxNape.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxNape.Location = new System.Drawing.Point(348, 99);
            this.pictureBoxNape.Name = "pictureBoxNape";
            this.pictureBoxNape.Size = new System.Drawing.Size(47, 60);
            this.pictureBoxNape.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxNape.TabIndex = 37;
            this.pictureBoxNape.TabStop = false;
            this.pictureBoxNape.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxNape_Paint);
            // 
            // pictureBoxMastoid
            // 
            this.pictureBoxMastoid.BackColor = System.Drawing.Color.Black;
            this.pictureBoxMastoid.Location = new System.Drawing.Point(348, 37);
            this.pictureBoxMastoid.Name = "pictureBoxMastoid";
            this.pictureBoxMastoid.Size = new System.Drawing.Size(47, 60);
            this.pictureBoxMastoid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxMastoid.TabIndex = 20;
            this.pictureBoxMastoid.TabStop = false;
            this.pictureBoxMastoid.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxMastoid_Paint);
            // 
            // radioButtonNape
            // 
            this.radioButtonNape.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonNape.AutoSize = true;
            this.radioButtonNape.ForeColor = System.Drawing.Color.White;
            this.radioButtonNape.Image = null;
            this.radioButtonNape.Location = new System.Drawing.Point(325, 120);
            this.radioButtonNape.Name = "radioButtonNape";
            this.radioButtonNape.Size = new System.Drawing.Size(27, 20);
            this.radioButtonNape.TabIndex = 19;
            this.radioButtonNape.Text = " ";
            this.radioButtonNape.UseVisualStyleBackColor = true;
            this.radioButtonNape.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // radioButtonMastoid
            // 
            this.radioButtonMastoid.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonMastoid.AutoSize = true;
            this.radioButtonMastoid.Checked = true;
            this.radioButtonMastoid.ForeColor = System.Drawing.Color.White;
            this.radioButtonMastoid.Image = null;
            this.radioButtonMastoid.Location = new System.Drawing.Point(325, 61);
            this.radioButtonMastoid.Name = "radioButtonMastoid";
            this.radioButtonMastoid.Size = new System.Drawing.Size(27, 20);
            this.radioButtonMastoid.TabIndex = 18;
            this.radioButtonMastoid.TabStop = true;
            this.radioButtonMastoid.Text = " ";
            this.radioButtonMastoid.UseVisualStyleBackColor = true;
            this.radioButtonMastoid.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // checkBoxAutoStart
            // 
            this.checkBoxAutoStart.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxAutoStart.AutoSize = true;
            this.checkBoxAutoStart.ForeColor = System.Drawing.Color.White;
            this.checkBoxAutoStart.Image = null;
            this.checkBoxAutoStart.Location = new System.Drawing.Point(166, 4);
            this.checkBoxAutoStart.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxAutoStart.Name = "checkBoxAutoStart";
            this.checkBoxAutoStart.Size = new System.Drawing.Size(174, 20);
            this.checkBoxAutoStart.TabIndex = 17;
            this.checkBoxAutoStart.TabStop = false;
            this.checkBoxAutoStart.Text = "Auto start (BERAPhone only)";
            this.checkBoxAutoStart.UseVisualStyleBackColor = true;
            this.checkBoxAutoStart.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBoxStimuliType
            // 
            this.groupBoxStimuliType.CaptionFormat = ZALNERO.Common.UI.Wrap.No;
            this.groupBoxStimuliType.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxStimuliType.Controls.Add(this.comboBoxNB2);
            this.groupBoxStimuliType.Controls.Add(this.comboBoxNB1);
            this.groupBoxStimuliType.Controls.Add(this.stimuliTypeCombo);
            this.groupBoxStimuliType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxStimuliType.Location = new System.Drawing.Point(29, 108);
            this.groupBoxStimuliType.MakeRoomForImage = false;
            this.groupBoxStimuliType.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxStimuliType.Name = "groupBoxStimuliType";
            this.groupBoxStimuliType.Size = new System.Drawing.Size(282, 90);
            this.groupBoxStimuliType.TabIndex = 19;
            this.groupBoxStimuliType.TabStop = false;
            this.groupBoxStimuliType.Text = "Stimulus type";
            // 
            // comboBoxNB2
            // 
            this.comboBoxNB2.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxNB2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxNB2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.comboBoxNB2.FormattingEnabled = true;
            this.comboBoxNB2.IntegralHeight = false;
            this.comboBoxNB2.Location = new System.Drawing.Point(211, 36);
            this.comboBoxNB2.Name = "comboBoxNB2";
            this.comboBoxNB2.Size = new System.Drawing.Size(63, 22);
            this.comboBoxNB2.TabIndex = 9;
            this.comboBoxNB2.SelectedIndexChanged += new System.EventHandler(this.comboBoxNB2_SelectedIndexChanged);
            // 
            // comboBoxNB1
            // 
            this.comboBoxNB1.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxNB1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxNB1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.comboBoxNB1.FormattingEnabled = true;
            this.comboBoxNB1.IntegralHeight = false;
            this.comboBoxNB1.Location = new System.Drawing.Point(144, 36);
            this.comboBoxNB1.Name = "comboBoxNB1";
            this.comboBoxNB1.Size = new System.Drawing.Size(63, 22);
            this.comboBoxNB1.TabIndex = 8;
            this.comboBoxNB1.SelectedIndexChanged += new System.EventHandler(this.comboBoxNB1_SelectedIndexChanged);
            // 
            // stimuliTypeCombo
            // 
            this.stimuliTypeCombo.BackColor = System.Drawing.SystemColors.Control;
            this.stimuliTypeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.stimuliTypeCombo.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.stimuliTypeCombo.FormattingEnabled = true;
            this.stimuliTypeCombo.IntegralHeight = false;
            this.stimuliTypeCombo.Location = new System.Drawing.Point(18, 36);
            this.stimuliTypeCombo.Name = "stimuliTypeCombo";
            this.stimuliTypeCombo.Size = new System.Drawing.Size(121, 22);
            this.stimuliTypeCombo.TabIndex = 3;
            this.stimuliTypeCombo.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            this.stimuliTypeCombo.SelectionChangeCommitted += new System.EventHandler(this.stimuliTypeCombo_SelectionChangeCommitted);
            // 
            // groupBoxRejectionLevel
            // 
            this.groupBoxRejectionLevel.CaptionFormat = ZALNERO.Common.UI.Wrap.No;
            this.groupBoxRejectionLevel.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxRejectionLevel.Controls.Add(this.rejectionComboBox);
            this.groupBoxRejectionLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxRejectionLevel.Location = new System.Drawing.Point(316, 108);
            this.groupBoxRejectionLevel.MakeRoomForImage = false;
            this.groupBoxRejectionLevel.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxRejectionLevel.Name = "groupBoxRejectionLevel";
            this.groupBoxRejectionLevel.Size = new System.Drawing.Size(282, 90);
            this.groupBoxRejectionLevel.TabIndex = 20;
            this.groupBoxRejectionLevel.TabStop = false;
            this.groupBoxRejectionLevel.Text = "Rejection level";
            // 
            // rejectionComboBox
            // 
            this.rejectionComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.rejectionComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.rejectionComboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rejectionComboBox.FormattingEnabled = true;
            this.rejectionComboBox.IntegralHeight = false;
            this.rejectionComboBox.Location = new System.Drawing.Point(18, 36);
            this.rejectionComboBox.Name = "rejectionComboBox";
            this.rejectionComboBox.Size = new System.Drawing.Size(121, 22);
            this.rejectionComboBox.TabIndex = 5;
            this.rejectionComboBox.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBoxGraphicSettings
            // 
            this.groupBoxGraphicSettings.CaptionFormat = ZALNERO.Common.UI.Wrap.No;
            this.groupBoxGraphicSettings.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxGraphicSettings.Controls.Add(this.label8);
            this.groupBoxGraphicSettings.Controls.Add(this.label2);
            this.groupBoxGraphicSettings.Controls.Add(this.label1);
            this.groupBoxGraphicSettings.Controls.Add(this.panel1);
            this.groupBoxGraphicSettings.Controls.Add(this.radioButtonRejectionBar);
            this.groupBoxGraphicSettings.Controls.Add(this.checkBoxShowRejectButtons);
            this.groupBoxGraphicSettings.Controls.Add(this.radioButtonRejectionCurve);
            this.groupBoxGraphicSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxGraphicSettings.Location = new System.Drawing.Point(28, 466);
            this.groupBoxGraphicSettings.MakeRoomForImage = false;
            this.groupBoxGraphicSettings.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxGraphicSettings.Name = "groupBoxGraphicSettings";
            this.groupBoxGraphicSettings.Size = new System.Drawing.Size(570, 98);
            this.groupBoxGraphicSettings.TabIndex = 24;
            this.groupBoxGraphicSettings.TabStop = false;
            this.groupBoxGraphicSettings.Text = "Display options";
            // 
            // label8
            // 
            this.label8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label8.BorderWidth = 1F;
            this.label8.Location = new System.Drawing.Point(376, 59);
            this.label8.Name = "label8";
            this.label8.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label8.Size = new System.Drawing.Size(186, 39);
            this.label8.SubIndicatorItem01 = true;
            this.label8.SubText = "";
            this.label8.SubTextColor = System.Drawing.Color.DarkGray;
            this.label8.TabIndex = 27;
            this.label8.Text = "Show rejection level buttons";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            this.label2.Location = new System.Drawing.Point(22, 40);
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Size = new System.Drawing.Size(117, 14);
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            this.label2.TabIndex = 19;
            this.label2.Text = "Show output result as:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Location = new System.Drawing.Point(248, 40);
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Size = new System.Drawing.Size(74, 14);
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            this.label1.TabIndex = 20;
            this.label1.Text = "Show EEG as:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonDetectionCurve);
            this.panel1.Controls.Add(this.radioButtonDetectionBar);
            this.panel1.Location = new System.Drawing.Point(19, 56);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(188, 40);
            this.panel1.TabIndex = 21;
            // 
            // radioButtonDetectionCurve
            // 
            this.radioButtonDetectionCurve.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonDetectionCurve.AutoSize = true;
            this.radioButtonDetectionCurve.Checked = true;
            this.radioButtonDetectionCurve.ForeColor = System.Drawing.Color.White;
            this.radioButtonDetectionCurve.Image = null;
            this.radioButtonDetectionCurve.Location = new System.Drawing.Point(3, 0);
            this.radioButtonDetectionCurve.Name = "radioButtonDetectionCurve";
            this.radioButtonDetectionCurve.Size = new System.Drawing.Size(56, 20);
            this.radioButtonDetectionCurve.TabIndex = 22;
            this.radioButtonDetectionCurve.TabStop = true;
            this.radioButtonDetectionCurve.Text = "Curve";
            this.radioButtonDetectionCurve.UseVisualStyleBackColor = true;
            this.radioButtonDetectionCurve.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // radioButtonDetectionBar
            // 
            this.radioButtonDetectionBar.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonDetectionBar.AutoSize = true;
            this.radioButtonDetectionBar.ForeColor = System.Drawing.Color.White;
            this.radioButtonDetectionBar.Image = null;
            this.radioButtonDetectionBar.Location = new System.Drawing.Point(3, 17);
            this.radioButtonDetectionBar.Name = "radioButtonDetectionBar";
            this.radioButtonDetectionBar.Size = new System.Drawing.Size(44, 20);
            this.radioButtonDetectionBar.TabIndex = 23;
            this.radioButtonDetectionBar.TabStop = true;
            this.radioButtonDetectionBar.Text = "Bar";
            this.radioButtonDetectionBar.UseVisualStyleBackColor = true;
            // 
            // radioButtonRejectionBar
            // 
            this.radioButtonRejectionBar.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonRejectionBar.AutoSize = true;
            this.radioButtonRejectionBar.ForeColor = System.Drawing.Color.White;
            this.radioButtonRejectionBar.Image = null;
            this.radioButtonRejectionBar.Location = new System.Drawing.Point(251, 73);
            this.radioButtonRejectionBar.Name = "radioButtonRejectionBar";
            this.radioButtonRejectionBar.Size = new System.Drawing.Size(44, 20);
            this.radioButtonRejectionBar.TabIndex = 25;
            this.radioButtonRejectionBar.TabStop = true;
            this.radioButtonRejectionBar.Text = "Bar";
            this.radioButtonRejectionBar.UseVisualStyleBackColor = true;
            this.radioButtonRejectionBar.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // checkBoxShowRejectButtons
            // 
            this.checkBoxShowRejectButtons.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxShowRejectButtons.AutoSize = true;
            this.checkBoxShowRejectButtons.Checked = true;
            this.checkBoxShowRejectButtons.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowRejectButtons.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowRejectButtons.Image = null;
            this.checkBoxShowRejectButtons.Location = new System.Drawing.Point(355, 60);
            this.checkBoxShowRejectButtons.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShowRejectButtons.Name = "checkBoxShowRejectButtons";
            this.checkBoxShowRejectButtons.Size = new System.Drawing.Size(15, 14);
            this.checkBoxShowRejectButtons.TabIndex = 26;
            this.checkBoxShowRejectButtons.UseVisualStyleBackColor = true;
            this.checkBoxShowRejectButtons.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // radioButtonRejectionCurve
            // 
            this.radioButtonRejectionCurve.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonRejectionCurve.AutoSize = true;
            this.radioButtonRejectionCurve.Checked = true;
            this.radioButtonRejectionCurve.ForeColor = System.Drawing.Color.White;
            this.radioButtonRejectionCurve.Image = null;
            this.radioButtonRejectionCurve.Location = new System.Drawing.Point(251, 56);
            this.radioButtonRejectionCurve.Name = "radioButtonRejectionCurve";
            this.radioButtonRejectionCurve.Size = new System.Drawing.Size(56, 20);
            this.radioButtonRejectionCurve.TabIndex = 24;
            this.radioButtonRejectionCurve.TabStop = true;
            this.radioButtonRejectionCurve.Text = "Curve";
            this.radioButtonRejectionCurve.UseVisualStyleBackColor = true;
            // 
            // groupBoxStimuliIntensity
            // 
            this.groupBoxStimuliIntensity.CaptionFormat = ZALNERO.Common.UI.Wrap.No;
            this.groupBoxStimuliIntensity.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxStimuliIntensity.Controls.Add(this.labelIntensityLo);
            this.groupBoxStimuliIntensity.Controls.Add(this.labelIntensityHi);
            this.groupBoxStimuliIntensity.Controls.Add(this.intensityCombo2);
            this.groupBoxStimuliIntensity.Controls.Add(this.intensityCombo);
            this.groupBoxStimuliIntensity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxStimuliIntensity.Location = new System.Drawing.Point(29, 199);
            this.groupBoxStimuliIntensity.MakeRoomForImage = false;
            this.groupBoxStimuliIntensity.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxStimuliIntensity.Name = "groupBoxStimuliIntensity";
            this.groupBoxStimuliIntensity.Size = new System.Drawing.Size(282, 90);
            this.groupBoxStimuliIntensity.TabIndex = 21;
            this.groupBoxStimuliIntensity.TabStop = false;
            this.groupBoxStimuliIntensity.Text = "Stimulus intensity";
            // 
            // labelIntensityLo
            // 
            this.labelIntensityLo.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelIntensityLo.BorderWidth = 1F;
            this.labelIntensityLo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelIntensityLo.Location = new System.Drawing.Point(155, 42);
            this.labelIntensityLo.Name = "labelIntensityLo";
            this.labelIntensityLo.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelIntensityLo.Size = new System.Drawing.Size(100, 13);
            this.labelIntensityLo.SubIndicatorItem01 = true;
            this.labelIntensityLo.SubText = "";
            this.labelIntensityLo.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelIntensityLo.TabIndex = 12;
            this.labelIntensityLo.Text = "Low";
            // 
            // labelIntensityHi
            // 
            this.labelIntensityHi.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelIntensityHi.BorderWidth = 1F;
            this.labelIntensityHi.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelIntensityHi.Location = new System.Drawing.Point(21, 43);
            this.labelIntensityHi.Name = "labelIntensityHi";
            this.labelIntensityHi.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelIntensityHi.Size = new System.Drawing.Size(100, 13);
            this.labelIntensityHi.SubIndicatorItem01 = true;
            this.labelIntensityHi.SubText = "";
            this.labelIntensityHi.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelIntensityHi.TabIndex = 11;
            this.labelIntensityHi.Text = "High";
            // 
            // intensityCombo2
            // 
            this.intensityCombo2.BackColor = System.Drawing.SystemColors.Control;
            this.intensityCombo2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.intensityCombo2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.intensityCombo2.FormattingEnabled = true;
            this.intensityCombo2.IntegralHeight = false;
            this.intensityCombo2.Items.AddRange(new object[] {
            "30 dB nHL",
            "35 dB nHL",
            "40 dB nHL"});
            this.intensityCombo2.Location = new System.Drawing.Point(152, 59);
            this.intensityCombo2.Name = "intensityCombo2";
            this.intensityCombo2.Size = new System.Drawing.Size(121, 22);
            this.intensityCombo2.TabIndex = 8;
            this.intensityCombo2.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // intensityCombo
            // 
            this.intensityCombo.BackColor = System.Drawing.SystemColors.Control;
            this.intensityCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.intensityCombo.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.intensityCombo.FormattingEnabled = true;
            this.intensityCombo.IntegralHeight = false;
            this.intensityCombo.Items.AddRange(new object[] {
            "30 dB nHL",
            "35 dB nHL",
            "40 dB nHL"});
            this.intensityCombo.Location = new System.Drawing.Point(16, 59);
            this.intensityCombo.Name = "intensityCombo";
            this.intensityCombo.Size = new System.Drawing.Size(121, 22);
            this.intensityCombo.TabIndex = 7;
            this.intensityCombo.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBoxStopCriteria
            // 
            this.groupBoxStopCriteria.CaptionFormat = ZALNERO.Common.UI.Wrap.No;
            this.groupBoxStopCriteria.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxStopCriteria.Controls.Add(this.labelRNoise);
            this.groupBoxStopCriteria.Controls.Add(this.comboBoxRNoise);
            this.groupBoxStopCriteria.Controls.Add(this.labelTimeLimit);
            this.groupBoxStopCriteria.Controls.Add(this.comboBoxTimeLimit);
            this.groupBoxStopCriteria.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxStopCriteria.Location = new System.Drawing.Point(316, 199);
            this.groupBoxStopCriteria.MakeRoomForImage = false;
            this.groupBoxStopCriteria.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxStopCriteria.Name = "groupBoxStopCriteria";
            this.groupBoxStopCriteria.Size = new System.Drawing.Size(282, 90);
            this.groupBoxStopCriteria.TabIndex = 22;
            this.groupBoxStopCriteria.TabStop = false;
            this.groupBoxStopCriteria.Text = "Stop criteria";
            // 
            // labelRNoise
            // 
            this.labelRNoise.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelRNoise.BorderWidth = 1F;
            this.labelRNoise.Location = new System.Drawing.Point(153, 31);
            this.labelRNoise.Name = "labelRNoise";
            this.labelRNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRNoise.Size = new System.Drawing.Size(121, 28);
            this.labelRNoise.SubIndicatorItem01 = true;
            this.labelRNoise.SubText = "";
            this.labelRNoise.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelRNoise.TabIndex = 11;
            this.labelRNoise.Text = "Residual noise limit";
            this.labelRNoise.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBoxRNoise
            // 
            this.comboBoxRNoise.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxRNoise.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxRNoise.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.comboBoxRNoise.FormattingEnabled = true;
            this.comboBoxRNoise.IntegralHeight = false;
            this.comboBoxRNoise.Items.AddRange(new object[] {
            "5 nV",
            "10 nV",
            "20 nV",
            "30 nV",
            "40 nV",
            "50 nV",
            "60 nV",
            "70 nV",
            "80 nV"});
            this.comboBoxRNoise.Location = new System.Drawing.Point(149, 59);
            this.comboBoxRNoise.Name = "comboBoxRNoise";
            this.comboBoxRNoise.Size = new System.Drawing.Size(121, 22);
            this.comboBoxRNoise.TabIndex = 13;
            this.comboBoxRNoise.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // labelTimeLimit
            // 
            this.labelTimeLimit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTimeLimit.BorderWidth = 1F;
            this.labelTimeLimit.Location = new System.Drawing.Point(22, 43);
            this.labelTimeLimit.Name = "labelTimeLimit";
            this.labelTimeLimit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTimeLimit.Size = new System.Drawing.Size(100, 13);
            this.labelTimeLimit.SubIndicatorItem01 = true;
            this.labelTimeLimit.SubText = "";
            this.labelTimeLimit.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelTimeLimit.TabIndex = 10;
            this.labelTimeLimit.Text = "Time limit";
            // 
            // comboBoxTimeLimit
            // 
            this.comboBoxTimeLimit.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxTimeLimit.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxTimeLimit.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.comboBoxTimeLimit.FormattingEnabled = true;
            this.comboBoxTimeLimit.IntegralHeight = false;
            this.comboBoxTimeLimit.Location = new System.Drawing.Point(18, 59);
            this.comboBoxTimeLimit.Name = "comboBoxTimeLimit";
            this.comboBoxTimeLimit.Size = new System.Drawing.Size(121, 22);
            this.comboBoxTimeLimit.TabIndex = 12;
            this.comboBoxTimeLimit.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // ImportFileDialog
            // 
            this.ImportFileDialog.Filter = "Protocol (*.ptc)|*.ptc";
            this.ImportFileDialog.RestoreDirectory = true;
            this.ImportFileDialog.Title = "Import protocol";
            // 
            // ExportFileDialog
            // 
            this.ExportFileDialog.Title = "Export protocol";
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Enabled = false;
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Location = new System.Drawing.Point(501, 626);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(100, 28);
            this.buttonApply.TabIndex = 37;
            this.buttonApply.Text = "&Apply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // SettingsDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(640, 662);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.groupBoxProtocols);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 50);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Protocol setup";
            this.groupBoxProtocols.ResumeLayout(false);
            this.groupBoxTestConditions.ResumeLayout(false);
            this.groupBoxTestConditions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMastoid)).EndInit();
            this.groupBoxStimuliType.ResumeLayout(false);
            this.groupBoxRejectionLevel.ResumeLayout(false);
            this.groupBoxGraphicSettings.ResumeLayout(false);
            this.groupBoxGraphicSettings.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxStimuliIntensity.ResumeLayout(false);
            this.groupBoxStopCriteria.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
