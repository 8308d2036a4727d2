/*
 * Collects a client's ID, names, address, zip, telephone and birth date in a modal dialog, and
 * exposes the entered values through IPatient by reading the controls live. The constructor builds
 * the controls and swaps in shared resource strings. It then optionally prefills from an existing
 * client and sets the OK button's enabled state. Every edit to the ID or either name box re-runs
 * the same check, so OK is enabled only while those three boxes are non-empty.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteLogic.Helpers;
using ZALNERO.SuiteCommon.SuiteResources;

namespace ZALNERO.Titan.Suite.UI
{
    public class NewClientForm : GradientForm, IPatient, IComparable<IPatient>, IComparable
    {
        /// <summary>
        /// Order matters: the controls must exist before UpdateResources and the prefill touch
        /// them, and UpdateResources follows InitializeComponent so its strings replace the ones
        /// ApplyResources set there.
        /// </summary>
        public NewClientForm(IPatient client) 
            
        {
            InitializeComponent();
            UpdateResources();
            // Prefill happens only when the given client's UniqueId differs from
            // ClientSearch.NullGuid; otherwise the form starts empty.
            if (client.UniqueId != ClientSearch.NullGuid)
            {
                textboxId.Text = client.Id;
                textboxFirstName.Text = client.FirstName;
                textboxLastName.Text = client.LastName;
                textboxAddress.Text = client.Address;
                textboxZip.Text = client.Zip;
                textboxPhone.Text = client.Telephone;
                // A DateTimePicker throws when Value lies outside its MinDate to MaxDate range
                // (for example DateTime.MinValue), so such a date falls back to today.
                try
                {
                    dateTimePickerBirthDate.Value = client.BirthDate;
                }
                catch (Exception)
                {
                    dateTimePickerBirthDate.Value = DateTime.Today;
                }
            }
            else
            {
                dateTimePickerBirthDate.Value = DateTime.Today;
            }

            // Needed for the empty-form path, where no Text assignment fires TextChanged, so OK
            // starts disabled; on the prefill path it simply re-checks.
            OnTextChanged(null, null);
        }
        

        private void UpdateResources()
        {
            groupBox2.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_NewClientFormClientData;
            Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_NewClientData;

            label5.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_NewClientID;
            label2.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_FirstName;
            label3.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_LastName;
            label7.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_Address;
            label6.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_NewClientZipCode;
            label4.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_Birthdate;
            label8.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_NewClientTelephone;
        }

        #region IPatient Members


        /// <summary>
        /// Each read creates a new Guid, so two reads never match; a caller that needs a stable
        /// identity must read it once and keep it.
        /// </summary>
        public Guid UniqueId
        {
            get
            {
                // new person
                return Guid.NewGuid();
            }
        }

        /// <summary>
        /// These getters return the controls' current contents, so values read after the dialog
        /// closes reflect the last edits.
        /// </summary>
        public string FirstName
        {
            get { return textboxFirstName.Text; }
        }

        public string LastName
        {
            get { return textboxLastName.Text; }
        }

        public string Address
        {
            get { return textboxAddress.Text; }
        }

        public string Zip
        {
            get { return textboxZip.Text; }
        }

        public DateTime BirthDate
        {
            get { return dateTimePickerBirthDate.Value; }
        }

        public string Telephone
        {
            get { return textboxPhone.Text; }
        }

        public string Id
        {
            get { return textboxId.Text; }
        }

        public bool HasData
        {
            get { return false; }
        }

        public IList<ICombinedSession> CombinedSessions
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public void RemoveCombinedSessions(IEnumerable<ICombinedSession> combinedSessions)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DeleteAllSessions()
        {
            throw new NotImplementedException();
        }

        public bool ChangesSaved
        {
            get { return false; }
        }

        public void LoadInfo()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool? IsFemale { get; }

        #endregion

        /// <summary>
        /// Wired only to the ID and name boxes, so address, zip and telephone are optional.
        /// Whitespace counts as content: ID "7", first name " " and last name "B" enable OK, while
        /// an empty last name disables it.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            bool isClientComplete =
                textboxId.Text != "" && textboxFirstName.Text != "" &&
                textboxLastName.Text != "";
            
            buttonOK.Enabled = isClientComplete;
        }

        #region IPatient Members


        public bool HasIdentification
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
        public IEnumerable<IXmlSession> XmlSessions
        {
            get { throw new NotImplementedException(); }
        }

        #region IComparable<IPatient> Members

        public int CompareTo(IPatient other)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanelClientInfo;
        private Label label7;
        private Label label2;
        private Label label3;
        private TextBox textboxFirstName;
        private TextBox textboxLastName;
        private Label label8;
        private TextBox textboxPhone;
        private Label label5;
        private TextBox textboxId;
        private Label label4;
        private Label label6;
        private TextBox textboxZip;
        private TextBox textboxAddress;
        private DateTimePicker dateTimePickerBirthDate;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// Rows 0 to 6 pair a label in column 0 with its input in column 1: ID, first name, last
        /// name, address, zip, birth date, telephone. OK and Cancel close the dialog through their
        /// DialogResult values, and CancelButton lets Escape cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewClientForm));
            this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
            this.tableLayoutPanelClientInfo = new ZALNERO.Common.UI.TableLayoutPanel();
            this.label7 = new ZALNERO.Common.UI.Label();
            this.textboxId = new ZALNERO.Common.UI.TextBox();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.textboxFirstName = new ZALNERO.Common.UI.TextBox();
            this.textboxLastName = new ZALNERO.Common.UI.TextBox();
            this.label8 = new ZALNERO.Common.UI.Label();
            this.textboxPhone = new ZALNERO.Common.UI.TextBox();
            this.label5 = new ZALNERO.Common.UI.Label();
            this.label4 = new ZALNERO.Common.UI.Label();
            this.label6 = new ZALNERO.Common.UI.Label();
            this.textboxZip = new ZALNERO.Common.UI.TextBox();
            this.textboxAddress = new ZALNERO.Common.UI.TextBox();
            this.dateTimePickerBirthDate = new ZALNERO.Common.UI.DateTimePicker();
            this.buttonOK = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanelClientInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.tableLayoutPanelClientInfo);
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanelClientInfo
            // 
            resources.ApplyResources(this.tableLayoutPanelClientInfo, "tableLayoutPanelClientInfo");
            this.tableLayoutPanelClientInfo.CellColor = System.Drawing.Color.FromArgb(60, 0, 98, 109);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label7, 0, 3);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxId, 1, 0);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxFirstName, 1, 1);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxLastName, 1, 2);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label8, 0, 6);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxPhone, 1, 6);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label4, 0, 5);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label6, 0, 4);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxZip, 1, 4);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxAddress, 1, 3);
            this.tableLayoutPanelClientInfo.Controls.Add(this.dateTimePickerBirthDate, 1, 5);
            this.tableLayoutPanelClientInfo.Name = "tableLayoutPanelClientInfo";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label7.BorderWidth = 1F;
            this.label7.Name = "label7";
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textboxId
            // 
            this.textboxId.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxId.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxId, "textboxId");
            this.textboxId.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxId.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxId.Name = "textboxId";
            this.textboxId.TextBackColor = System.Drawing.SystemColors.Window;
            this.textboxId.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textboxFirstName
            // 
            this.textboxFirstName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxFirstName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxFirstName, "textboxFirstName");
            this.textboxFirstName.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxFirstName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxFirstName.Name = "textboxFirstName";
            this.textboxFirstName.TextBackColor = System.Drawing.SystemColors.Window;
            this.textboxFirstName.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // textboxLastName
            // 
            this.textboxLastName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxLastName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxLastName, "textboxLastName");
            this.textboxLastName.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxLastName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxLastName.Name = "textboxLastName";
            this.textboxLastName.TextBackColor = System.Drawing.SystemColors.Window;
            this.textboxLastName.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label8.BorderWidth = 1F;
            this.label8.Name = "label8";
            this.label8.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textboxPhone
            // 
            this.textboxPhone.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxPhone.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxPhone, "textboxPhone");
            this.textboxPhone.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxPhone.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxPhone.Name = "textboxPhone";
            this.textboxPhone.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label5.BorderWidth = 1F;
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label4.BorderWidth = 1F;
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label6.BorderWidth = 1F;
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textboxZip
            // 
            this.textboxZip.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxZip.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxZip, "textboxZip");
            this.textboxZip.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxZip.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxZip.Name = "textboxZip";
            this.textboxZip.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textboxAddress
            // 
            this.textboxAddress.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxAddress.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxAddress, "textboxAddress");
            this.textboxAddress.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxAddress.Name = "textboxAddress";
            this.textboxAddress.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // dateTimePickerBirthDate
            // 
            resources.ApplyResources(this.dateTimePickerBirthDate, "dateTimePickerBirthDate");
            this.dateTimePickerBirthDate.CalendarForeColor = System.Drawing.Color.Black;
            this.dateTimePickerBirthDate.CalendarTitleBackColor = System.Drawing.Color.FromArgb(0, 98, 109);
            this.dateTimePickerBirthDate.CalendarTitleForeColor = System.Drawing.Color.White;
            this.dateTimePickerBirthDate.CalendarTrailingForeColor = System.Drawing.Color.FromArgb(134, 180, 186);
            this.dateTimePickerBirthDate.Name = "dateTimePickerBirthDate";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // NewClientForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewClientForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanelClientInfo.ResumeLayout(false);
            this.tableLayoutPanelClientInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
