namespace ZALNERO.TEOAE.TESettingsUI
{
    partial class NormDataSetupDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NormDataSetupDialog));
            this.buttonOK = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.tabControl1 = new ZALNERO.Common.UI.TabControl();
            this.tabPageNormData = new ZALNERO.Common.UI.TabPage();
            this.panel2 = new ZALNERO.Common.UI.Panel();
            this.txtNotes = new ZALNERO.Common.UI.TextBox();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.txtStimLevel = new ZALNERO.Common.UI.TextBox();
            this.checkBoxReadonly = new ZALNERO.Common.UI.CheckBox();
            this.buttonRemove = new ZALNERO.Common.UI.Button();
            this.buttonImport = new ZALNERO.Common.UI.Button();
            this.buttonExport = new ZALNERO.Common.UI.Button();
            this.buttonNewSheet = new ZALNERO.Common.UI.Button();
            this.labelSelectDataSheet = new ZALNERO.Common.UI.Label();
            this.comboBoxDataSheet = new ZALNERO.Common.UI.ComboBox();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.buttonClear = new ZALNERO.Common.UI.Button();
            this.buttonAddSave = new ZALNERO.Common.UI.Button();
            this.labelAddToRow = new ZALNERO.Common.UI.Label();
            this.comboBoxGroups = new ZALNERO.Common.UI.ComboBox();
            this.buttonDelete = new ZALNERO.Common.UI.Button();
            this.textBoxP95 = new ZALNERO.Common.UI.TextBox();
            this.labelP95 = new ZALNERO.Common.UI.Label();
            this.textBoxP90 = new ZALNERO.Common.UI.TextBox();
            this.labelP90 = new ZALNERO.Common.UI.Label();
            this.textBoxP1 = new ZALNERO.Common.UI.TextBox();
            this.labelP1 = new ZALNERO.Common.UI.Label();
            this.textBoxP5 = new ZALNERO.Common.UI.TextBox();
            this.labelP5 = new ZALNERO.Common.UI.Label();
            this.textBoxP10 = new ZALNERO.Common.UI.TextBox();
            this.labelP10 = new ZALNERO.Common.UI.Label();
            this.textBoxP99 = new ZALNERO.Common.UI.TextBox();
            this.labelP99 = new ZALNERO.Common.UI.Label();
            this.textBoxP50 = new ZALNERO.Common.UI.TextBox();
            this.labelP50 = new ZALNERO.Common.UI.Label();
            this.txtCF = new ZALNERO.Common.UI.TextBox();
            this.labelHz = new ZALNERO.Common.UI.Label();
            this.textBoxMean = new ZALNERO.Common.UI.TextBox();
            this.labelMean = new ZALNERO.Common.UI.Label();
            this.textBoxStdv = new ZALNERO.Common.UI.TextBox();
            this.labelStdv = new ZALNERO.Common.UI.Label();
            this.listViewNormDataList = new ZALNERO.Common.UI.ListView();
            this.columnHeaderFrequency = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMean = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStdv = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP50 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP99 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP95 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP90 = new System.Windows.Forms.ColumnHeader();
            this.tabControl1.SuspendLayout();
            this.tabPageNormData.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageNormData);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageNormData
            // 
            this.tabPageNormData.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPageNormData.Controls.Add(this.panel2);
            this.tabPageNormData.Controls.Add(this.checkBoxReadonly);
            this.tabPageNormData.Controls.Add(this.buttonRemove);
            this.tabPageNormData.Controls.Add(this.buttonImport);
            this.tabPageNormData.Controls.Add(this.buttonExport);
            this.tabPageNormData.Controls.Add(this.buttonNewSheet);
            this.tabPageNormData.Controls.Add(this.labelSelectDataSheet);
            this.tabPageNormData.Controls.Add(this.comboBoxDataSheet);
            this.tabPageNormData.Controls.Add(this.panel1);
            this.tabPageNormData.Controls.Add(this.listViewNormDataList);
            resources.ApplyResources(this.tabPageNormData, "tabPageNormData");
            this.tabPageNormData.Name = "tabPageNormData";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(60, 0, 98, 109);
            this.panel2.Controls.Add(this.txtNotes);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.txtStimLevel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // txtNotes
            // 
            this.txtNotes.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.txtNotes.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.txtNotes, "txtNotes");
            this.txtNotes.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.txtNotes.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "08-07-2015";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.SubIndicatorItem01 = true;
            this.label3.SubText = "08-07-2015";
            this.label3.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // txtStimLevel
            // 
            this.txtStimLevel.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.txtStimLevel.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.txtStimLevel, "txtStimLevel");
            this.txtStimLevel.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.txtStimLevel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtStimLevel.Name = "txtStimLevel";
            this.txtStimLevel.TextBackColor = System.Drawing.SystemColors.Window;
            this.txtStimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // checkBoxReadonly
            // 
            resources.ApplyResources(this.checkBoxReadonly, "checkBoxReadonly");
            this.checkBoxReadonly.ForeColor = System.Drawing.Color.White;
            this.checkBoxReadonly.Name = "checkBoxReadonly";
            this.checkBoxReadonly.UseVisualStyleBackColor = true;
            this.checkBoxReadonly.CheckStateChanged += new System.EventHandler(this.checkBoxReadonly_CheckStateChanged);
            // 
            // buttonRemove
            // 
            this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonNewSheet
            // 
            this.buttonNewSheet.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonNewSheet, "buttonNewSheet");
            this.buttonNewSheet.Name = "buttonNewSheet";
            this.buttonNewSheet.Click += new System.EventHandler(this.buttonNewSheet_Click);
            // 
            // labelSelectDataSheet
            // 
            resources.ApplyResources(this.labelSelectDataSheet, "labelSelectDataSheet");
            this.labelSelectDataSheet.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSelectDataSheet.BorderWidth = 1F;
            this.labelSelectDataSheet.Name = "labelSelectDataSheet";
            this.labelSelectDataSheet.RequiredIndicatorAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelSelectDataSheet.SubIndicatorItem01 = true;
            this.labelSelectDataSheet.SubText = "08-07-2015";
            this.labelSelectDataSheet.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // comboBoxDataSheet
            // 
            this.comboBoxDataSheet.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxDataSheet.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxDataSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(this.comboBoxDataSheet, "comboBoxDataSheet");
            this.comboBoxDataSheet.FormattingEnabled = true;
            this.comboBoxDataSheet.Name = "comboBoxDataSheet";
            this.comboBoxDataSheet.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataSheet_SelectedIndexChanged);
            this.comboBoxDataSheet.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxDataSheet_Validating);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(60, 0, 98, 109);
            this.panel1.Controls.Add(this.buttonClear);
            this.panel1.Controls.Add(this.buttonAddSave);
            this.panel1.Controls.Add(this.labelAddToRow);
            this.panel1.Controls.Add(this.comboBoxGroups);
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Controls.Add(this.textBoxP95);
            this.panel1.Controls.Add(this.labelP95);
            this.panel1.Controls.Add(this.textBoxP90);
            this.panel1.Controls.Add(this.labelP90);
            this.panel1.Controls.Add(this.textBoxP1);
            this.panel1.Controls.Add(this.labelP1);
            this.panel1.Controls.Add(this.textBoxP5);
            this.panel1.Controls.Add(this.labelP5);
            this.panel1.Controls.Add(this.textBoxP10);
            this.panel1.Controls.Add(this.labelP10);
            this.panel1.Controls.Add(this.textBoxP99);
            this.panel1.Controls.Add(this.labelP99);
            this.panel1.Controls.Add(this.textBoxP50);
            this.panel1.Controls.Add(this.labelP50);
            this.panel1.Controls.Add(this.txtCF);
            this.panel1.Controls.Add(this.labelHz);
            this.panel1.Controls.Add(this.textBoxMean);
            this.panel1.Controls.Add(this.labelMean);
            this.panel1.Controls.Add(this.textBoxStdv);
            this.panel1.Controls.Add(this.labelStdv);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZALNERO.Common.UI.Corners.TopLeft | ZALNERO.Common.UI.Corners.TopRight | ZALNERO.Common.UI.Corners.BottomLeft | ZALNERO.Common.UI.Corners.BottomRight;
            // 
            // buttonClear
            // 
            this.buttonClear.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonClear, "buttonClear");
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonAddSave
            // 
            this.buttonAddSave.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonAddSave, "buttonAddSave");
            this.buttonAddSave.Name = "buttonAddSave";
            this.buttonAddSave.Click += new System.EventHandler(this.buttonAddSave_Click);
            // 
            // labelAddToRow
            // 
            resources.ApplyResources(this.labelAddToRow, "labelAddToRow");
            this.labelAddToRow.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelAddToRow.BorderWidth = 1F;
            this.labelAddToRow.Name = "labelAddToRow";
            this.labelAddToRow.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelAddToRow.SubIndicatorItem01 = true;
            this.labelAddToRow.SubText = "08-07-2015";
            this.labelAddToRow.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // comboBoxGroups
            // 
            this.comboBoxGroups.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxGroups.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxGroups, "comboBoxGroups");
            this.comboBoxGroups.FormattingEnabled = true;
            this.comboBoxGroups.Name = "comboBoxGroups";
            // 
            // buttonDelete
            // 
            this.buttonDelete.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // textBoxP95
            // 
            this.textBoxP95.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxP95.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxP95, "textBoxP95");
            this.textBoxP95.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxP95.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxP95.Name = "textBoxP95";
            this.textBoxP95.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxP95.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelP95
            // 
            resources.ApplyResources(this.labelP95, "labelP95");
            this.labelP95.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelP95.BorderWidth = 1F;
            this.labelP95.Name = "labelP95";
            this.labelP95.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelP95.SubIndicatorItem01 = true;
            this.labelP95.SubText = "08-07-2015";
            this.labelP95.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxP90
            // 
            this.textBoxP90.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxP90.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxP90, "textBoxP90");
            this.textBoxP90.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxP90.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxP90.Name = "textBoxP90";
            this.textBoxP90.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxP90.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelP90
            // 
            resources.ApplyResources(this.labelP90, "labelP90");
            this.labelP90.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelP90.BorderWidth = 1F;
            this.labelP90.Name = "labelP90";
            this.labelP90.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelP90.SubIndicatorItem01 = true;
            this.labelP90.SubText = "08-07-2015";
            this.labelP90.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxP1
            // 
            this.textBoxP1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxP1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxP1, "textBoxP1");
            this.textBoxP1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxP1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxP1.Name = "textBoxP1";
            this.textBoxP1.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxP1.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelP1
            // 
            resources.ApplyResources(this.labelP1, "labelP1");
            this.labelP1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelP1.BorderWidth = 1F;
            this.labelP1.Name = "labelP1";
            this.labelP1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelP1.SubIndicatorItem01 = true;
            this.labelP1.SubText = "08-07-2015";
            this.labelP1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxP5
            // 
            this.textBoxP5.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxP5.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxP5, "textBoxP5");
            this.textBoxP5.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxP5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxP5.Name = "textBoxP5";
            this.textBoxP5.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxP5.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelP5
            // 
            resources.ApplyResources(this.labelP5, "labelP5");
            this.labelP5.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelP5.BorderWidth = 1F;
            this.labelP5.Name = "labelP5";
            this.labelP5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelP5.SubIndicatorItem01 = true;
            this.labelP5.SubText = "08-07-2015";
            this.labelP5.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxP10
            // 
            this.textBoxP10.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxP10.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxP10, "textBoxP10");
            this.textBoxP10.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxP10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxP10.Name = "textBoxP10";
            this.textBoxP10.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxP10.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelP10
            // 
            resources.ApplyResources(this.labelP10, "labelP10");
            this.labelP10.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelP10.BorderWidth = 1F;
            this.labelP10.Name = "labelP10";
            this.labelP10.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelP10.SubIndicatorItem01 = true;
            this.labelP10.SubText = "08-07-2015";
            this.labelP10.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxP99
            // 
            this.textBoxP99.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxP99.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxP99, "textBoxP99");
            this.textBoxP99.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxP99.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxP99.Name = "textBoxP99";
            this.textBoxP99.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxP99.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelP99
            // 
            resources.ApplyResources(this.labelP99, "labelP99");
            this.labelP99.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelP99.BorderWidth = 1F;
            this.labelP99.Name = "labelP99";
            this.labelP99.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelP99.SubIndicatorItem01 = true;
            this.labelP99.SubText = "08-07-2015";
            this.labelP99.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxP50
            // 
            this.textBoxP50.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxP50.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxP50, "textBoxP50");
            this.textBoxP50.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxP50.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxP50.Name = "textBoxP50";
            this.textBoxP50.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxP50.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelP50
            // 
            resources.ApplyResources(this.labelP50, "labelP50");
            this.labelP50.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelP50.BorderWidth = 1F;
            this.labelP50.Name = "labelP50";
            this.labelP50.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelP50.SubIndicatorItem01 = true;
            this.labelP50.SubText = "08-07-2015";
            this.labelP50.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // txtCF
            // 
            this.txtCF.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.txtCF.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.txtCF, "txtCF");
            this.txtCF.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.txtCF.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtCF.Name = "txtCF";
            this.txtCF.TextBackColor = System.Drawing.SystemColors.Window;
            this.txtCF.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelHz
            // 
            resources.ApplyResources(this.labelHz, "labelHz");
            this.labelHz.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelHz.BorderWidth = 1F;
            this.labelHz.Name = "labelHz";
            this.labelHz.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelHz.SubIndicatorItem01 = true;
            this.labelHz.SubText = "08-07-2015";
            this.labelHz.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxMean
            // 
            this.textBoxMean.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxMean.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxMean, "textBoxMean");
            this.textBoxMean.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxMean.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxMean.Name = "textBoxMean";
            this.textBoxMean.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxMean.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelMean
            // 
            resources.ApplyResources(this.labelMean, "labelMean");
            this.labelMean.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelMean.BorderWidth = 1F;
            this.labelMean.Name = "labelMean";
            this.labelMean.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMean.SubIndicatorItem01 = true;
            this.labelMean.SubText = "08-07-2015";
            this.labelMean.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxStdv
            // 
            this.textBoxStdv.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxStdv.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxStdv, "textBoxStdv");
            this.textBoxStdv.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxStdv.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxStdv.Name = "textBoxStdv";
            this.textBoxStdv.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxStdv.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
            // 
            // labelStdv
            // 
            this.labelStdv.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelStdv.BorderWidth = 1F;
            resources.ApplyResources(this.labelStdv, "labelStdv");
            this.labelStdv.Name = "labelStdv";
            this.labelStdv.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelStdv.SubIndicatorItem01 = true;
            this.labelStdv.SubText = "08-07-2015";
            this.labelStdv.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // listViewNormDataList
            // 
            this.listViewNormDataList.AllowDrop = true;
            this.listViewNormDataList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFrequency,
            this.columnHeaderMean,
            this.columnHeaderStdv,
            this.columnHeaderP50,
            this.columnHeaderP1,
            this.columnHeaderP5,
            this.columnHeaderP10,
            this.columnHeaderP99,
            this.columnHeaderP95,
            this.columnHeaderP90});
            resources.ApplyResources(this.listViewNormDataList, "listViewNormDataList");
            this.listViewNormDataList.FullRowSelect = true;
            this.listViewNormDataList.GridLines = true;
            this.listViewNormDataList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewNormDataList.HideSelection = false;
            this.listViewNormDataList.MultiSelect = false;
            this.listViewNormDataList.Name = "listViewNormDataList";
            this.listViewNormDataList.UseCompatibleStateImageBehavior = false;
            this.listViewNormDataList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.Collections_ItemDrag);
            this.listViewNormDataList.SelectedIndexChanged += new System.EventHandler(this.listViewNormDataList_SelectedIndexChanged);
            this.listViewNormDataList.DragDrop += new System.Windows.Forms.DragEventHandler(this.Collections_DragDrop);
            this.listViewNormDataList.DragOver += new System.Windows.Forms.DragEventHandler(this.Collections_DragOver);
            // 
            // columnHeaders
            // 
            resources.ApplyResources(this.columnHeaderFrequency, "columnHeaderFrequency");
            resources.ApplyResources(this.columnHeaderMean, "columnHeaderMean");
            resources.ApplyResources(this.columnHeaderStdv, "columnHeaderStdv");
            resources.ApplyResources(this.columnHeaderP50, "columnHeaderP50");
            resources.ApplyResources(this.columnHeaderP1, "columnHeaderP1");
            resources.ApplyResources(this.columnHeaderP5, "columnHeaderP5");
            resources.ApplyResources(this.columnHeaderP10, "columnHeaderP10");
            resources.ApplyResources(this.columnHeaderP99, "columnHeaderP99");
            resources.ApplyResources(this.columnHeaderP95, "columnHeaderP95");
            resources.ApplyResources(this.columnHeaderP90, "columnHeaderP90");
            // 
            // NormDataSetupDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NormDataSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NormDataSetupDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NormDataSetupDialog_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPageNormData.ResumeLayout(false);
            this.tabPageNormData.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private ZALNERO.Common.UI.Button buttonOK;
        private ZALNERO.Common.UI.Button buttonCancel;
        private ZALNERO.Common.UI.TabControl tabControl1;
        private ZALNERO.Common.UI.TabPage tabPageNormData;
        private ZALNERO.Common.UI.ListView listViewNormDataList;
        private System.Windows.Forms.ColumnHeader columnHeaderFrequency;
        private System.Windows.Forms.ColumnHeader columnHeaderMean;
        private System.Windows.Forms.ColumnHeader columnHeaderStdv;
        private System.Windows.Forms.ColumnHeader columnHeaderP50;
        private System.Windows.Forms.ColumnHeader columnHeaderP1;
        private System.Windows.Forms.ColumnHeader columnHeaderP5;
        private System.Windows.Forms.ColumnHeader columnHeaderP10;
        private System.Windows.Forms.ColumnHeader columnHeaderP99;
        private System.Windows.Forms.ColumnHeader columnHeaderP95;
        private System.Windows.Forms.ColumnHeader columnHeaderP90;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.Label labelAddToRow;
        private ZALNERO.Common.UI.ComboBox comboBoxGroups;
        private ZALNERO.Common.UI.TextBox textBoxP95;
        private ZALNERO.Common.UI.Label labelP95;
        private ZALNERO.Common.UI.TextBox textBoxP90;
        private ZALNERO.Common.UI.Label labelP90;
        private ZALNERO.Common.UI.TextBox textBoxP1;
        private ZALNERO.Common.UI.Label labelP1;
        private ZALNERO.Common.UI.TextBox textBoxP5;
        private ZALNERO.Common.UI.Label labelP5;
        private ZALNERO.Common.UI.TextBox textBoxP10;
        private ZALNERO.Common.UI.Label labelP10;
        private ZALNERO.Common.UI.TextBox textBoxP99;
        private ZALNERO.Common.UI.Label labelP99;
        private ZALNERO.Common.UI.TextBox textBoxP50;
        private ZALNERO.Common.UI.Label labelP50;
        private ZALNERO.Common.UI.TextBox txtCF;
        private ZALNERO.Common.UI.Label labelHz;
        private ZALNERO.Common.UI.TextBox textBoxMean;
        private ZALNERO.Common.UI.Label labelMean;
        private ZALNERO.Common.UI.TextBox textBoxStdv;
        private ZALNERO.Common.UI.Label labelStdv;
        private ZALNERO.Common.UI.Button buttonAddSave;
        private ZALNERO.Common.UI.Button buttonDelete;
        private ZALNERO.Common.UI.Button buttonImport;
        private ZALNERO.Common.UI.Button buttonExport;
        private ZALNERO.Common.UI.Button buttonNewSheet;
        private ZALNERO.Common.UI.Label labelSelectDataSheet;
        private ZALNERO.Common.UI.ComboBox comboBoxDataSheet;
        private ZALNERO.Common.UI.Button buttonClear;
        private ZALNERO.Common.UI.Button buttonRemove;
        private ZALNERO.Common.UI.CheckBox checkBoxReadonly;
        private ZALNERO.Common.UI.TextBox txtStimLevel;
        private ZALNERO.Common.UI.Label label2;
        private ZALNERO.Common.UI.Panel panel2;
        private ZALNERO.Common.UI.Label label3;
        private ZALNERO.Common.UI.TextBox txtNotes;
    }
}
