namespace ZALNERO.Titan.CalibrationTitan
{
    partial class MainControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControl));
            this.buttonConnect = new ZALNERO.Common.UI.Button();
            this.buttonWriteHw = new ZALNERO.Common.UI.Button();
            this.buttonReadHw = new ZALNERO.Common.UI.Button();
            this.buttonImport = new ZALNERO.Common.UI.Button();
            this.buttonSave = new ZALNERO.Common.UI.Button();
            this.buttonChangePassword = new ZALNERO.Common.UI.Button();
            this.labelApplicationVersionTitle = new ZALNERO.Common.UI.Label();
            this.groupBoxVersions = new ZALNERO.Common.UI.GroupBox();
            this.labelApplicationVersion = new ZALNERO.Common.UI.Label();
            this.labelFirmwareVersion = new ZALNERO.Common.UI.Label();
            this.labelHardwareVersion = new ZALNERO.Common.UI.Label();
            this.groupBoxCalibrationInformation = new ZALNERO.Common.UI.GroupBox();
            this.dateTimePickerNextCalibrationDate = new ZALNERO.Common.UI.DateTimePicker();
            this.textBoxContact = new ZALNERO.Common.UI.TextBox();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.labelNextCalibrationDate = new ZALNERO.Common.UI.Label();
            this.labelLastCalibrationDate = new ZALNERO.Common.UI.Label();
            this.groupBox3 = new ZALNERO.Common.UI.GroupBox();
            this.groupBoxHardwareType = new ZALNERO.Common.UI.GroupBox();
            this.radioButtonSimulatedHardware = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonTitanHardware = new ZALNERO.Common.UI.RadioButton();
            this.groupBoxVersions.SuspendLayout();
            this.groupBoxCalibrationInformation.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxHardwareType.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonConnect
            // 
            resources.ApplyResources(this.buttonConnect, "buttonConnect");
            this.buttonConnect.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonWriteHw
            // 
            resources.ApplyResources(this.buttonWriteHw, "buttonWriteHw");
            this.buttonWriteHw.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonWriteHw.Name = "buttonWriteHw";
            this.buttonWriteHw.Click += new System.EventHandler(this.buttonWriteHw_Click);
            // 
            // buttonReadHw
            // 
            resources.ApplyResources(this.buttonReadHw, "buttonReadHw");
            this.buttonReadHw.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonReadHw.Name = "buttonReadHw";
            this.buttonReadHw.Click += new System.EventHandler(this.buttonReadHw_Click);
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonChangePassword
            // 
            resources.ApplyResources(this.buttonChangePassword, "buttonChangePassword");
            this.buttonChangePassword.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonChangePassword.Name = "buttonChangePassword";
            this.buttonChangePassword.Click += new System.EventHandler(this.buttonChangePassword_Click);
            // 
            // labelApplicationVersionTitle
            // 
            resources.ApplyResources(this.labelApplicationVersionTitle, "labelApplicationVersionTitle");
            this.labelApplicationVersionTitle.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelApplicationVersionTitle.BorderWidth = 1F;
            this.labelApplicationVersionTitle.Name = "labelApplicationVersionTitle";
            this.labelApplicationVersionTitle.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBoxVersions
            // 
            resources.ApplyResources(this.groupBoxVersions, "groupBoxVersions");
            this.groupBoxVersions.CaptionFormat = ZALNERO.Common.UI.Wrap.Wrap;
            this.groupBoxVersions.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxVersions.Controls.Add(this.labelApplicationVersion);
            this.groupBoxVersions.Controls.Add(this.labelFirmwareVersion);
            this.groupBoxVersions.Controls.Add(this.labelApplicationVersionTitle);
            this.groupBoxVersions.Controls.Add(this.labelHardwareVersion);
            this.groupBoxVersions.MakeRoomForImage = false;
            this.groupBoxVersions.Name = "groupBoxVersions";
            this.groupBoxVersions.TabStop = false;
            // 
            // labelApplicationVersion
            // 
            resources.ApplyResources(this.labelApplicationVersion, "labelApplicationVersion");
            this.labelApplicationVersion.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelApplicationVersion.BorderWidth = 1F;
            this.labelApplicationVersion.Name = "labelApplicationVersion";
            this.labelApplicationVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelFirmwareVersion
            // 
            resources.ApplyResources(this.labelFirmwareVersion, "labelFirmwareVersion");
            this.labelFirmwareVersion.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelFirmwareVersion.BorderWidth = 1F;
            this.labelFirmwareVersion.Name = "labelFirmwareVersion";
            this.labelFirmwareVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelHardwareVersion
            // 
            resources.ApplyResources(this.labelHardwareVersion, "labelHardwareVersion");
            this.labelHardwareVersion.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelHardwareVersion.BorderWidth = 1F;
            this.labelHardwareVersion.Name = "labelHardwareVersion";
            this.labelHardwareVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBoxCalibrationInformation
            // 
            resources.ApplyResources(this.groupBoxCalibrationInformation, "groupBoxCalibrationInformation");
            this.groupBoxCalibrationInformation.CaptionFormat = ZALNERO.Common.UI.Wrap.Wrap;
            this.groupBoxCalibrationInformation.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxCalibrationInformation.Controls.Add(this.dateTimePickerNextCalibrationDate);
            this.groupBoxCalibrationInformation.Controls.Add(this.textBoxContact);
            this.groupBoxCalibrationInformation.Controls.Add(this.label3);
            this.groupBoxCalibrationInformation.Controls.Add(this.labelNextCalibrationDate);
            this.groupBoxCalibrationInformation.Controls.Add(this.labelLastCalibrationDate);
            this.groupBoxCalibrationInformation.MakeRoomForImage = false;
            this.groupBoxCalibrationInformation.Name = "groupBoxCalibrationInformation";
            this.groupBoxCalibrationInformation.TabStop = false;
            // 
            // dateTimePickerNextCalibrationDate
            // 
            resources.ApplyResources(this.dateTimePickerNextCalibrationDate, "dateTimePickerNextCalibrationDate");
            this.dateTimePickerNextCalibrationDate.CalendarForeColor = System.Drawing.Color.Black;
            this.dateTimePickerNextCalibrationDate.CalendarTitleBackColor = System.Drawing.Color.FromArgb(0, 98, 109);
            this.dateTimePickerNextCalibrationDate.CalendarTitleForeColor = System.Drawing.Color.White;
            this.dateTimePickerNextCalibrationDate.CalendarTrailingForeColor = System.Drawing.Color.FromArgb(134, 180, 186);
            this.dateTimePickerNextCalibrationDate.Name = "dateTimePickerNextCalibrationDate";
            this.dateTimePickerNextCalibrationDate.ValueChanged += new System.EventHandler(this.dateTimePickerNextCalibrationDate_ValueChanged);
            // 
            // textBoxContact
            // 
            resources.ApplyResources(this.textBoxContact, "textBoxContact");
            this.textBoxContact.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxContact.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxContact.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxContact.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxContact.Name = "textBoxContact";
            this.textBoxContact.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxContact.TextChanged += new System.EventHandler(this.textBoxContact_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNextCalibrationDate
            // 
            resources.ApplyResources(this.labelNextCalibrationDate, "labelNextCalibrationDate");
            this.labelNextCalibrationDate.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelNextCalibrationDate.BorderWidth = 1F;
            this.labelNextCalibrationDate.Name = "labelNextCalibrationDate";
            this.labelNextCalibrationDate.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLastCalibrationDate
            // 
            resources.ApplyResources(this.labelLastCalibrationDate, "labelLastCalibrationDate");
            this.labelLastCalibrationDate.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelLastCalibrationDate.BorderWidth = 1F;
            this.labelLastCalibrationDate.Name = "labelLastCalibrationDate";
            this.labelLastCalibrationDate.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = ZALNERO.Common.UI.Wrap.Wrap;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.buttonConnect);
            this.groupBox3.Controls.Add(this.buttonWriteHw);
            this.groupBox3.Controls.Add(this.buttonReadHw);
            this.groupBox3.Controls.Add(this.buttonImport);
            this.groupBox3.Controls.Add(this.buttonSave);
            this.groupBox3.Controls.Add(this.buttonChangePassword);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // groupBoxHardwareType
            // 
            resources.ApplyResources(this.groupBoxHardwareType, "groupBoxHardwareType");
            this.groupBoxHardwareType.CaptionFormat = ZALNERO.Common.UI.Wrap.Wrap;
            this.groupBoxHardwareType.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxHardwareType.Controls.Add(this.radioButtonSimulatedHardware);
            this.groupBoxHardwareType.Controls.Add(this.radioButtonTitanHardware);
            this.groupBoxHardwareType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxHardwareType.MakeRoomForImage = false;
            this.groupBoxHardwareType.Name = "groupBoxHardwareType";
            this.groupBoxHardwareType.TabStop = false;
            // 
            // radioButtonSimulatedHardware
            // 
            resources.ApplyResources(this.radioButtonSimulatedHardware, "radioButtonSimulatedHardware");
            this.radioButtonSimulatedHardware.ForeColor = System.Drawing.Color.White;
            this.radioButtonSimulatedHardware.Name = "radioButtonSimulatedHardware";
            this.radioButtonSimulatedHardware.UseVisualStyleBackColor = true;
            this.radioButtonSimulatedHardware.CheckedChanged += new System.EventHandler(this.HardwareTypeChanged);
            // 
            // radioButtonTitanHardware
            // 
            resources.ApplyResources(this.radioButtonTitanHardware, "radioButtonTitanHardware");
            this.radioButtonTitanHardware.Checked = true;
            this.radioButtonTitanHardware.ForeColor = System.Drawing.Color.White;
            this.radioButtonTitanHardware.Name = "radioButtonTitanHardware";
            this.radioButtonTitanHardware.TabStop = true;
            this.radioButtonTitanHardware.UseVisualStyleBackColor = true;
            this.radioButtonTitanHardware.CheckedChanged += new System.EventHandler(this.HardwareTypeChanged);
            // 
            // MainControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.groupBoxHardwareType);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBoxCalibrationInformation);
            this.Controls.Add(this.groupBoxVersions);
            this.Name = "MainControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.MainControl_Load);
            this.groupBoxVersions.ResumeLayout(false);
            this.groupBoxVersions.PerformLayout();
            this.groupBoxCalibrationInformation.ResumeLayout(false);
            this.groupBoxCalibrationInformation.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBoxHardwareType.ResumeLayout(false);
            this.groupBoxHardwareType.PerformLayout();
            this.ResumeLayout(false);
        }

        private ZALNERO.Common.UI.Button buttonConnect;
        private ZALNERO.Common.UI.Button buttonWriteHw;
        private ZALNERO.Common.UI.Button buttonReadHw;
        private ZALNERO.Common.UI.Button buttonImport;
        private ZALNERO.Common.UI.Button buttonSave;
        private ZALNERO.Common.UI.Button buttonChangePassword;
        private ZALNERO.Common.UI.Label labelApplicationVersionTitle;
        private ZALNERO.Common.UI.GroupBox groupBoxVersions;
        private ZALNERO.Common.UI.Label labelFirmwareVersion;
        private ZALNERO.Common.UI.Label labelHardwareVersion;
        private ZALNERO.Common.UI.GroupBox groupBoxCalibrationInformation;
        private ZALNERO.Common.UI.Label label3;
        private ZALNERO.Common.UI.Label labelNextCalibrationDate;
        private ZALNERO.Common.UI.Label labelLastCalibrationDate;
        private ZALNERO.Common.UI.TextBox textBoxContact;
        private ZALNERO.Common.UI.GroupBox groupBox3;
        private ZALNERO.Common.UI.Label labelApplicationVersion;
        private ZALNERO.Common.UI.GroupBox groupBoxHardwareType;
        private ZALNERO.Common.UI.RadioButton radioButtonSimulatedHardware;
        private ZALNERO.Common.UI.RadioButton radioButtonTitanHardware;
        private ZALNERO.Common.UI.DateTimePicker dateTimePickerNextCalibrationDate;
    }
}
