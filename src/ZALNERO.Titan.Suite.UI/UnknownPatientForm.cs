/*
 * Lets a user match a device-side patient record against database clients in a modal dialog: pick
 * one from a list, enter a new client, skip, or cancel. On load, the database type decides whether
 * the search controls and the new-client button are visible. The list is then filled by an
 * empty-text search on the selected field. Later text or field changes either rerun that search
 * or, when the text is cleared, fall back to patientSearcher.SearchUntilResult with hwPatient and
 * matchOrder. AddClients rebuilds the ListView from each result and stores the IPatient in the
 * row's Tag. The buttons report the outcome through DialogResult (OK, Ignore or Cancel), and on OK
 * the chosen or created client is read from DatabaseClient.
 */
#region Using Directives

using System;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.SuiteCommon.SuiteLogic.Helpers;
using Match = ZALNERO.SuiteCommon.SuiteLogic.Helpers.Match;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources;
using SuiteCommonLibrary = ZALNERO.SuiteCommon.SuiteCommonLibrary;
using System.Windows.Forms;

#endregion Using Directives

#region Namespace Declaration

namespace ZALNERO.Titan.Suite.UI
{
    #region Class/Enum Declarations

    internal partial class UnknownPatientForm : ZALNERO.Common.UI.GradientForm
    {
        static UnknownPatientForm()
        {
            // Runs once, before the first instance. Every EnumWrapper<Match> built below then uses
            // this resource manager.
            EnumWrapper<Match>.SetResourceManager(SuiteCommonLibrary.Properties.Resources.ResourceManager);
        }

        /// <summary>
        /// Overwrites the designer-applied texts of the caption, header, group boxes, search
        /// labels, the seven column headers and the four buttons with strings from the suite
        /// resources, so they follow the current resource culture.
        /// </summary>
        private void UpdateResources(string captionextend)
        {
            // captionextend is appended directly to the caption.
            Text = SuiteResources.Properties.Resources.Str_ClientNotFound + captionextend;

            labelSubHeader.Text = SuiteResources.Properties.Resources.StringClientNotFoundWindowHeader;
            groupBoxClient.Text = SuiteResources.Properties.Resources.StringClientNotFoundWindowUnknownClient;
            groupBoxSearch.Text = SuiteResources.Properties.Resources.StringClientNotFoundWindowSelectClient;

            labelSearch.Text = SuiteResources.Properties.Resources.StringSearch;
            labelSearchField.Text = SuiteResources.Properties.Resources.StringField;

            columnHeaderLastName.Text = SuiteResources.Properties.Resources.String_LastName;
            columnHeaderFirstName.Text = SuiteResources.Properties.Resources.String_FirstName;
            columnHeaderBirthDate.Text = SuiteResources.Properties.Resources.String_Birthdate;
            columnHeaderAddress.Text = SuiteResources.Properties.Resources.String_Address;
            columnHeaderZip.Text = SuiteResources.Properties.Resources.String_Zip;
            columnHeaderTelephone.Text = SuiteResources.Properties.Resources.String_Telephone;
            columnHeaderID.Text = SuiteResources.Properties.Resources.String_ID;

            buttonNewClient.Text = SuiteResources.Properties.Resources.StringClientNotFoundWindowEnterClientButton;
            buttonSave.Text = SuiteResources.Properties.Resources.ButtonSave;
            buttonNext.Text = SuiteResources.Properties.Resources.StringClientNotFoundWindowSkipButton;
            buttonCancel.Text = SuiteResources.Properties.Resources.CancelButton;
        }
        private void UnknownPatientForm_Load(object sender, EventArgs e)
        {
            // Update makes the text box repaint before it takes focus, so the caret lands in a
            // visible control.
            this.textBoxSearchText.Update();
            this.textBoxSearchText.Focus();
            // With no database or a standalone one, the search controls and the new-client button
            // are hidden, but the list is still filled.
            bool isDbConnected = database.DatabaseType != DatabaseType.NONE && database.DatabaseType != DatabaseType.Standalone;
            buttonNewClient.Visible = isDbConnected;
            labelSearch.Visible = isDbConnected;
            labelSearchField.Visible = isDbConnected;
            textBoxSearchText.Visible = isDbConnected;
            comboBoxSearchField.Visible = isDbConnected;
            // The cast depends on an explicit conversion from EnumWrapper<Match> to Match. If no
            // field is selected, index -1 maps to Match.None.
            IPatient[] clients = patientSearcher.Search(string.Empty, (Match)ComboResources(comboBoxSearchField.SelectedIndex));
            AddClients(clients);
            // Row 0 is the first row after ascending sort. An empty result leaves the list with
            // nothing selected and Save keeps its current state.
            if (this.listDbPatients.Items.Count > 0)
            {
                this.listDbPatients.Items[0].Focused = true;
                this.listDbPatients.Items[0].Selected = true;
            }
        }
        #region Events

        /// <summary>
        /// Index order must match the combo box items. Any other index, including -1 for no
        /// selection, gives Match.None.
        /// </summary>
        private EnumWrapper<Match> ComboResources(int index)
        {
            switch (index)
            {
                case 0: return new EnumWrapper<Match>(Match.Id);
                case 1: return new EnumWrapper<Match>(Match.Birthdate);
                case 2: return new EnumWrapper<Match>(Match.LastName);
                case 3: return new EnumWrapper<Match>(Match.FirstName);
                case 4: return new EnumWrapper<Match>(Match.Address);
                case 5: return new EnumWrapper<Match>(Match.Phone);
                case 6: return new EnumWrapper<Match>(Match.Zip);
                default: return new EnumWrapper<Match>(Match.None);
            }
        }
        #endregion
        #region Properties (2)

        #region DatabaseClient

        /// <summary>
        /// Gets the client (either client selected from the database or a new database
        /// client, or a dummy client).
        /// </summary>
        /// <value>The client.</value>
        public IPatient DatabaseClient
        {
            // buttonSave_Click and buttonNewClient_Click are the only shown code that assigns the
            // backing field. After Ignore or Cancel, the caller gets whatever the field held
            // before.
            get { return databaseClient; }
        }

        #endregion

        #region Patient

        /// <summary>
        /// Gets the Patient
        /// </summary>
        public Session_Download.PatientWrapper Patient { get; }

        #endregion

        #endregion Properties

        #region Methods (10)

        // Private Methods (10) 

        private void SearchWithHardwarePatient()
        {
            // Reached only when the search text is empty. The result replaces the whole list
            // through AddClients, exactly as a typed search does.
            IPatient[] clients = patientSearcher.SearchUntilResult(hwPatient, matchOrder, false);
            AddClients(clients);
        }
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Only left mouse clicks go on. Any other button returns early. A null or non-mouse
            // argument, such as a keyboard press, also goes on.
            if (e != null && (e.GetType() == typeof(MouseEventArgs)
                              && ((MouseEventArgs)e).Button != MouseButtons.Left)) return;
            if (listDbPatients.SelectedIndices.Count == 1)
            {
                // Tag holds the IPatient stored by AddClients.
                databaseClient = (IPatient)listDbPatients.SelectedItems[0].Tag;
            }
            else
            {
                // The designer gives buttonSave DialogResult.OK, and the button applies it before
                // raising Click. Resetting to None keeps the dialog open unless exactly one row is
                // selected.
                DialogResult = DialogResult.None;
                // Save stays disabled until listDbPatients_SelectedIndexChanged sees exactly one
                // selected row again.
                buttonSave.Enabled = false;
            }
        }
        private void buttonNewClient_Click(object sender, EventArgs e)
        {
            if (e != null && (e.GetType() == typeof(MouseEventArgs)
                              && ((MouseEventArgs)e).Button != MouseButtons.Left)) return;
            // Patient must be non-null here, because its Patient member is read to build the entry
            // form.
            var enterNewClientForm = new NewClientForm(Patient.Patient);
            // If entry is not confirmed, this dialog stays open and databaseClient is unchanged.
            if (enterNewClientForm.ShowDialog() != DialogResult.OK) return;
            // DialogResult is set before Close so the caller sees OK and reads the new client from
            // DatabaseClient.
            DialogResult = DialogResult.OK;
            // The new client comes from the database factory and is filled field by field from the
            // entry form. The form's Id becomes SocialSecurityNumber, Telephone becomes Phone, and
            // Zip becomes ZipCode.
            databaseClient = database.GetInstance<IPatient>();
            databaseClient.FirstName = enterNewClientForm.FirstName;
            databaseClient.LastName = enterNewClientForm.LastName;
            databaseClient.BirthDate = enterNewClientForm.BirthDate;
            databaseClient.SocialSecurityNumber = enterNewClientForm.Id;
            databaseClient.Address = enterNewClientForm.Address;
            databaseClient.Phone = enterNewClientForm.Telephone;
            databaseClient.ZipCode = enterNewClientForm.Zip;
            // The client is saved before the searcher reloads. Reversing these two steps would
            // reload a list that lacks the new client.
            databaseClient.Save(true);
            // Reloads the searcher only after the save, so later searches include the new client.
            patientSearcher.LoadList();
            Close();
        }
        /// <summary>
        /// databaseClient is left untouched, so a skip returns Ignore with no new selection.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (e != null && (e.GetType() == typeof(MouseEventArgs)
                              && ((MouseEventArgs)e).Button != MouseButtons.Left)) return;
            // Set explicitly as well as by the designer, so the result is Ignore even when this
            // handler is reached without the button's own DialogResult being applied.
            DialogResult = DialogResult.Ignore;
            Close();
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer gives buttonCancel DialogResult.Ignore, which is applied before Click.
            // This assignment is what makes the caller see Cancel rather than Ignore.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void textBoxSearchText_TextChanged(object sender, EventArgs e)
        {
            // Also handles comboBoxSearchField.SelectedIndexChanged, so changing the field reruns
            // the search with the current text.
            if (patientSearcher == null) return;
            // Clearing the text falls back to the search by the device patient over matchOrder. It
            // does not search on an empty string.
            if (textBoxSearchText.Text == "")
            {
                SearchWithHardwarePatient();
                return;
            }
            // For example, typing "sm" with field index 2 selected searches with Match.LastName.
            // Every keystroke or field change replaces the list.
            IPatient[] clients = patientSearcher.Search(textBoxSearchText.Text, (Match)ComboResources(comboBoxSearchField.SelectedIndex));
            AddClients(clients);
        }
        /// <summary>
        /// searchResult must be non-null, because its Length is read directly.
        /// </summary>
        private void AddClients(IPatient[] searchResult)
        {
            // Clearing first means each search fully replaces the rows, with no merging of old
            // results.
            listDbPatients.Items.Clear();
            // An empty result gives an empty array and an empty list.
            var items = new ListViewItem[searchResult.Length];
            // One array is reused for every row. Each ListViewItem builds its subitems from the
            // strings when constructed, so later overwrites leave earlier rows intact. The seven
            // entries must follow the column order set in InitializeComponent.
            var resultItems = new string[7];
            for (int i = 0; i < searchResult.Length; i++)
            {
                var client = searchResult[i];
                resultItems[0] = client.LastName;
                resultItems[1] = client.FirstName;
                // ToShortDateString formats with the current culture, so the same date can look
                // different on other machines.
                resultItems[2] = client.BirthDate.ToShortDateString();
                resultItems[3] = client.Address;
                resultItems[4] = client.ZipCode;
                resultItems[5] = client.Phone;
                // A null ID is shown as an empty string. IDs are shown in lower case.
                resultItems[6] = (client.SocialSecurityNumber ?? string.Empty).ToLower();
                // Save and double-click read the client back from Tag, so the row text is never
                // parsed.
                items[i] = new ListViewItem(resultItems) { Tag = client };
            }
            // The rows are added in one call, and the list's ascending Sorting then reorders them
            // by the first column.
            this.listDbPatients.Items.AddRange(items);
            // The list sorts ascending on its first column, so row 0 is the lowest last name, not
            // the first search hit. For example, results "Smith", "Adams" show "Adams" first.
            // Selecting it enables Save through SelectedIndexChanged. An empty result leaves
            // nothing selected.
            if (this.listDbPatients.Items.Count > 0)
                this.listDbPatients.Items[0].Checked = listDbPatients.Items[0].Selected = listDbPatients.Items[0].Focused = true;
        }
        private void listDbPatients_DoubleClick(object sender, EventArgs e)
        {
            if (e != null && (e.GetType() == typeof(MouseEventArgs)
                              && ((MouseEventArgs)e).Button != MouseButtons.Left)) return;
            // The original event args are forwarded, so Save applies the same left-button check.
            buttonSave_Click(sender, e);
            // Takes buttonSave's DialogResult so a double-click closes the dialog like pressing
            // Save, when Save took the one selected client.
            if (listDbPatients.SelectedIndices.Count == 1) DialogResult = buttonSave.DialogResult;
        }
        private void listDbPatients_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Save is enabled only while exactly one row is selected.
            buttonSave.Enabled = listDbPatients.SelectedIndices.Count == 1;
        }
        #endregion Methods
        #region Contructor and Destructor

        /// <summary>
        /// Disposes the designer container, if one was created, before the base form releases its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing) { 
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(UnknownPatientForm));
            this.labelSubHeader = new ZALNERO.Common.UI.Label();
            this.buttonSave = new ZALNERO.Common.UI.Button();
            this.buttonNewClient = new ZALNERO.Common.UI.Button();
            this.groupBoxClient = new ZALNERO.Common.UI.GroupBox();
            this.tableLayoutPanelClientInfo = new ZALNERO.Common.UI.TableLayoutPanel();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.label4 = new ZALNERO.Common.UI.Label();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.buttonNext = new ZALNERO.Common.UI.Button();
            this.groupBoxSearch = new ZALNERO.Common.UI.GroupBox();
            this.textBoxSearchText = new ZALNERO.Common.UI.TextBox();
            this.listDbPatients = new ZALNERO.Common.UI.ListView();
            this.columnHeaderLastName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFirstName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBirthDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderZip = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTelephone = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderID = new System.Windows.Forms.ColumnHeader();
            this.labelSearch = new ZALNERO.Common.UI.Label();
            this.comboBoxSearchField = new ZALNERO.Common.UI.ComboBox();
            this.labelSearchField = new ZALNERO.Common.UI.Label();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.groupBoxClient.SuspendLayout();
            this.tableLayoutPanelClientInfo.SuspendLayout();
            this.groupBoxSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSubHeader
            // 
            this.labelSubHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSubHeader.BorderWidth = 1F;
            resources.ApplyResources(this.labelSubHeader, "labelSubHeader");
            this.labelSubHeader.Name = "labelSubHeader";
            this.labelSubHeader.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSubHeader.SubIndicatorItem01 = true;
            this.labelSubHeader.SubText = "";
            this.labelSubHeader.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonNewClient
            // 
            resources.ApplyResources(this.buttonNewClient, "buttonNewClient");
            this.buttonNewClient.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonNewClient.Name = "buttonNewClient";
            this.buttonNewClient.Click += new System.EventHandler(this.buttonNewClient_Click);
            // 
            // groupBoxClient
            // 
            resources.ApplyResources(this.groupBoxClient, "groupBoxClient");
            this.groupBoxClient.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxClient.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxClient.Controls.Add(this.tableLayoutPanelClientInfo);
            this.groupBoxClient.MakeRoomForImage = false;
            this.groupBoxClient.Name = "groupBoxClient";
            this.groupBoxClient.TabStop = false;
            // 
            // tableLayoutPanelClientInfo
            // 
            resources.ApplyResources(this.tableLayoutPanelClientInfo, "tableLayoutPanelClientInfo");
            this.tableLayoutPanelClientInfo.CellColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
            this.tableLayoutPanelClientInfo.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanelClientInfo.Name = "tableLayoutPanelClientInfo";
            // 
            // label2
            // 
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            this.label2.PaintType = (ZALNERO.Common.UI.Label.PaintTypes)4;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label4
            // 
            this.label4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.BorderWidth = 1F;
            this.label4.PaintType = (ZALNERO.Common.UI.Label.PaintTypes)4;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.SubIndicatorItem01 = true;
            this.label4.SubText = "";
            this.label4.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label3
            // 
            this.label3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label3.BorderWidth = 1F;
            this.label3.PaintType = (ZALNERO.Common.UI.Label.PaintTypes)4;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.SubIndicatorItem01 = true;
            this.label3.SubText = "";
            this.label3.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.buttonNext.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // groupBoxSearch
            // 
            resources.ApplyResources(this.groupBoxSearch, "groupBoxSearch");
            this.groupBoxSearch.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxSearch.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxSearch.Controls.Add(this.textBoxSearchText);
            this.groupBoxSearch.Controls.Add(this.listDbPatients);
            this.groupBoxSearch.Controls.Add(this.labelSearch);
            this.groupBoxSearch.Controls.Add(this.comboBoxSearchField);
            this.groupBoxSearch.Controls.Add(this.labelSearchField);
            this.groupBoxSearch.MakeRoomForImage = false;
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.TabStop = false;
            // 
            // textBoxSearchText
            // 
            resources.ApplyResources(this.textBoxSearchText, "textBoxSearchText");
            this.textBoxSearchText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxSearchText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxSearchText.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxSearchText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxSearchText.Name = "textBoxSearchText";
            this.textBoxSearchText.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxSearchText.TextChanged += new System.EventHandler(this.textBoxSearchText_TextChanged);
            // 
            // listDbPatients
            // 
            resources.ApplyResources(this.listDbPatients, "listDbPatients");
            this.listDbPatients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderLastName,
            this.columnHeaderFirstName,
            this.columnHeaderBirthDate,
            this.columnHeaderAddress,
            this.columnHeaderZip,
            this.columnHeaderTelephone,
            this.columnHeaderID});
            this.listDbPatients.FullRowSelect = true;
            this.listDbPatients.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.listDbPatients.HideSelection = false;
            this.listDbPatients.Name = "listDbPatients";
            this.listDbPatients.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listDbPatients.UseCompatibleStateImageBehavior = false;
            this.listDbPatients.SelectedIndexChanged += new System.EventHandler(this.listDbPatients_SelectedIndexChanged);
            this.listDbPatients.DoubleClick += new System.EventHandler(this.listDbPatients_DoubleClick);
            // 
            // columnHeaderLastName
            // 
            resources.ApplyResources(this.columnHeaderLastName, "columnHeaderLastName");
            // 
            // columnHeaderFirstName
            // 
            resources.ApplyResources(this.columnHeaderFirstName, "columnHeaderFirstName");
            // 
            // columnHeaderBirthDate
            // 
            resources.ApplyResources(this.columnHeaderBirthDate, "columnHeaderBirthDate");
            // 
            // columnHeaderAddress
            // 
            resources.ApplyResources(this.columnHeaderAddress, "columnHeaderAddress");
            // 
            // columnHeaderZip
            // 
            resources.ApplyResources(this.columnHeaderZip, "columnHeaderZip");
            // 
            // columnHeaderTelephone
            // 
            resources.ApplyResources(this.columnHeaderTelephone, "columnHeaderTelephone");
            // 
            // columnHeaderID
            // 
            resources.ApplyResources(this.columnHeaderID, "columnHeaderID");
            // 
            // labelSearch
            // 
            this.labelSearch.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSearch.BorderWidth = 1F;
            resources.ApplyResources(this.labelSearch, "labelSearch");
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSearch.SubIndicatorItem01 = true;
            this.labelSearch.SubText = "";
            this.labelSearch.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // comboBoxSearchField
            // 
            resources.ApplyResources(this.comboBoxSearchField, "comboBoxSearchField");
            this.comboBoxSearchField.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxSearchField.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxSearchField.FormattingEnabled = true;
            this.comboBoxSearchField.Name = "comboBoxSearchField";
            this.comboBoxSearchField.SelectedIndexChanged += new System.EventHandler(this.textBoxSearchText_TextChanged);
            // 
            // labelSearchField
            // 
            this.labelSearchField.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSearchField.BorderWidth = 1F;
            resources.ApplyResources(this.labelSearchField, "labelSearchField");
            this.labelSearchField.Name = "labelSearchField";
            this.labelSearchField.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSearchField.SubIndicatorItem01 = true;
            this.labelSearchField.SubText = "";
            this.labelSearchField.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // UnknownPatientForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.groupBoxClient);
            this.Controls.Add(this.buttonNewClient);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.groupBoxSearch);
            this.Controls.Add(this.labelSubHeader);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnknownPatientForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.UnknownPatientForm_Load);
            this.groupBoxClient.ResumeLayout(false);
            this.groupBoxClient.PerformLayout();
            this.tableLayoutPanelClientInfo.ResumeLayout(false);
            this.tableLayoutPanelClientInfo.PerformLayout();
            this.groupBoxSearch.ResumeLayout(false);
            this.groupBoxSearch.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The designer container that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.Label labelSubHeader;
        private ZALNERO.Common.UI.Button buttonSave;
        private ZALNERO.Common.UI.Button buttonNewClient;
        private ZALNERO.Common.UI.GroupBox groupBoxClient;
        private ZALNERO.Common.UI.Button buttonNext;
        private ZALNERO.Common.UI.GroupBox groupBoxSearch;
        private ZALNERO.Common.UI.TextBox textBoxSearchText;
        private ZALNERO.Common.UI.ListView listDbPatients;
        private System.Windows.Forms.ColumnHeader columnHeaderLastName;
        private System.Windows.Forms.ColumnHeader columnHeaderFirstName;
        private System.Windows.Forms.ColumnHeader columnHeaderBirthDate;
        private System.Windows.Forms.ColumnHeader columnHeaderAddress;
        private System.Windows.Forms.ColumnHeader columnHeaderZip;
        private System.Windows.Forms.ColumnHeader columnHeaderTelephone;
        private ZALNERO.Common.UI.Label labelSearch;
        private ZALNERO.Common.UI.ComboBox comboBoxSearchField;
        private ZALNERO.Common.UI.Label labelSearchField;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelClientInfo;
        /// <summary>
        /// label2, label3 and label4 sit in rows 0, 1 and 2 of tableLayoutPanelClientInfo. Their
        /// texts come only from the form's resource file.
        /// </summary>
        private ZALNERO.Common.UI.Label label2;
        private ZALNERO.Common.UI.Label label3;
        private ZALNERO.Common.UI.Label label4;
        /// <summary>
        /// The seventh column, filled from index 6 of the AddClients array (the lower-cased
        /// SocialSecurityNumber).
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeaderID;
        private ZALNERO.Common.UI.Button buttonCancel;

        #endregion Contructor and Destructor
        /// <summary>
        /// The device-side patient type, distinct from the database IPatient alias used elsewhere
        /// in this class. It is read only by SearchWithHardwarePatient.
        /// </summary>
        private readonly ZALNERO.Common.GeneralHardware.DeviceSync.IPatient hwPatient;
        /// <summary>
        /// Decides control visibility on load and creates new client instances in
        /// buttonNewClient_Click.
        /// </summary>
        private readonly IDatabase database;
        /// <summary>
        /// Shared by the load search, every text or field change, and the reload after a new client
        /// is saved.
        /// </summary>
        private readonly ClientSearch patientSearcher;
        /// <summary>
        /// The order of fields that SearchWithHardwarePatient passes to SearchUntilResult when the
        /// search text is empty.
        /// </summary>
        private readonly Match[] matchOrder;
        /// <summary>
        /// The only field these handlers change. It holds the dialog's result client, read through
        /// DatabaseClient.
        /// </summary>
        private IPatient databaseClient;
    }

    #endregion Class/Enum Declarations
}

#endregion Namespace Declaration
