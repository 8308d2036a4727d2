namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    partial class WideBandAbsorbanceSetupControl
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandAbsorbanceSetupControl));
            this.nameOfSelectedTestLabel = new ZALNERO.Common.UI.Label();
            this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
            this.groupBoxAnalysis = new ZALNERO.Common.UI.GroupBox();
            this.comboBoxDefaultAge = new ZALNERO.Common.UI.ComboBox();
            this.labeldefaultAge = new ZALNERO.Common.UI.Label();
            this.buttonBrowse = new ZALNERO.Common.UI.Button();
            this.textBoxDirectory = new ZALNERO.Common.UI.TextBox();
            this.labelSaveFolder = new ZALNERO.Common.UI.Label();
            this.checkBoxSaveAbsCurve = new ZALNERO.Common.UI.CheckBox();
            this.groupBoxNormativeData = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxShowWBAExamples = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxShowNormDataFor_10_90_Range = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxRunTestAtPeakPressure = new ZALNERO.Common.UI.CheckBox();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.groupBoxAnalysis.SuspendLayout();
            this.groupBoxNormativeData.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.nameOfSelectedTestLabel.SubIndicatorItem01 = true;
            this.nameOfSelectedTestLabel.SubText = "";
            this.nameOfSelectedTestLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // groupBoxAnalysis
            // 
            this.groupBoxAnalysis.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxAnalysis.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxAnalysis.Controls.Add(this.label1);
            this.groupBoxAnalysis.Controls.Add(this.comboBoxDefaultAge);
            this.groupBoxAnalysis.Controls.Add(this.labeldefaultAge);
            this.groupBoxAnalysis.Controls.Add(this.buttonBrowse);
            this.groupBoxAnalysis.Controls.Add(this.textBoxDirectory);
            this.groupBoxAnalysis.Controls.Add(this.labelSaveFolder);
            this.groupBoxAnalysis.Controls.Add(this.checkBoxSaveAbsCurve);
            this.groupBoxAnalysis.Controls.Add(this.groupBoxNormativeData);
            this.groupBoxAnalysis.Controls.Add(this.checkBoxRunTestAtPeakPressure);
            resources.ApplyResources(this.groupBoxAnalysis, "groupBoxAnalysis");
            this.groupBoxAnalysis.MakeRoomForImage = false;
            this.groupBoxAnalysis.Name = "groupBoxAnalysis";
            this.groupBoxAnalysis.TabStop = false;
            // 
            // comboBoxDefaultAge
            // 
            this.comboBoxDefaultAge.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxDefaultAge.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxDefaultAge, "comboBoxDefaultAge");
            this.comboBoxDefaultAge.FormattingEnabled = true;
            this.comboBoxDefaultAge.Name = "comboBoxDefaultAge";
            this.comboBoxDefaultAge.SelectedIndexChanged += new System.EventHandler(this.checkBoxShowWBAExamples_CheckedChanged);
            this.comboBoxDefaultAge.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDefaultAge_SelectionChangeCommitted);
            // 
            // labeldefaultAge
            // 
            resources.ApplyResources(this.labeldefaultAge, "labeldefaultAge");
            this.labeldefaultAge.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labeldefaultAge.BorderWidth = 1F;
            this.labeldefaultAge.Name = "labeldefaultAge";
            this.labeldefaultAge.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labeldefaultAge.SubIndicatorItem01 = true;
            this.labeldefaultAge.SubText = "";
            this.labeldefaultAge.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxDirectory
            // 
            this.textBoxDirectory.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxDirectory.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxDirectory, "textBoxDirectory");
            this.textBoxDirectory.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxDirectory.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxDirectory.Name = "textBoxDirectory";
            this.textBoxDirectory.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxDirectory.TextChanged += new System.EventHandler(this.textBoxDirectory_TextChanged);
            // 
            // labelSaveFolder
            // 
            resources.ApplyResources(this.labelSaveFolder, "labelSaveFolder");
            this.labelSaveFolder.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSaveFolder.BorderWidth = 1F;
            this.labelSaveFolder.Name = "labelSaveFolder";
            this.labelSaveFolder.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSaveFolder.SubIndicatorItem01 = true;
            this.labelSaveFolder.SubText = "";
            this.labelSaveFolder.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // checkBoxSaveAbsCurve
            // 
            resources.ApplyResources(this.checkBoxSaveAbsCurve, "checkBoxSaveAbsCurve");
            this.checkBoxSaveAbsCurve.ForeColor = System.Drawing.Color.White;
            this.checkBoxSaveAbsCurve.Name = "checkBoxSaveAbsCurve";
            this.checkBoxSaveAbsCurve.UseVisualStyleBackColor = true;
            this.checkBoxSaveAbsCurve.CheckedChanged += new System.EventHandler(this.checkBoxSaveAbsCurve_CheckedChanged);
            // 
            // groupBoxNormativeData
            // 
            this.groupBoxNormativeData.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxNormativeData.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxNormativeData.Controls.Add(this.checkBoxShowWBAExamples);
            this.groupBoxNormativeData.Controls.Add(this.checkBoxcheckBoxShowNormDataFor_5_95_Range);
            this.groupBoxNormativeData.Controls.Add(this.checkBoxShowNormDataFor_10_90_Range);
            resources.ApplyResources(this.groupBoxNormativeData, "groupBoxNormativeData");
            this.groupBoxNormativeData.MakeRoomForImage = false;
            this.groupBoxNormativeData.Name = "groupBoxNormativeData";
            this.groupBoxNormativeData.TabStop = false;
            // 
            // checkBoxShowWBAExamples
            // 
            resources.ApplyResources(this.checkBoxShowWBAExamples, "checkBoxShowWBAExamples");
            this.checkBoxShowWBAExamples.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowWBAExamples.Name = "checkBoxShowWBAExamples";
            this.checkBoxShowWBAExamples.UseVisualStyleBackColor = true;
            this.checkBoxShowWBAExamples.CheckedChanged += new System.EventHandler(this.checkBoxShowWBAExamples_CheckedChanged);
            // 
            // checkBoxcheckBoxShowNormDataFor_5_95_Range
            // 
            resources.ApplyResources(this.checkBoxcheckBoxShowNormDataFor_5_95_Range, "checkBoxcheckBoxShowNormDataFor_5_95_Range");
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range.ForeColor = System.Drawing.Color.White;
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range.Name = "checkBoxcheckBoxShowNormDataFor_5_95_Range";
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range.UseVisualStyleBackColor = true;
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range.CheckedChanged += new System.EventHandler(this.checkBoxcheckBoxShowNormDataFor_5_95_Range_CheckedChanged);
            // 
            // checkBoxShowNormDataFor_10_90_Range
            // 
            resources.ApplyResources(this.checkBoxShowNormDataFor_10_90_Range, "checkBoxShowNormDataFor_10_90_Range");
            this.checkBoxShowNormDataFor_10_90_Range.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowNormDataFor_10_90_Range.Name = "checkBoxShowNormDataFor_10_90_Range";
            this.checkBoxShowNormDataFor_10_90_Range.UseVisualStyleBackColor = true;
            this.checkBoxShowNormDataFor_10_90_Range.CheckedChanged += new System.EventHandler(this.checkBoxShowNormDataFor_10_90_Range_CheckedChanged);
            // 
            // checkBoxRunTestAtPeakPressure
            // 
            resources.ApplyResources(this.checkBoxRunTestAtPeakPressure, "checkBoxRunTestAtPeakPressure");
            this.checkBoxRunTestAtPeakPressure.ForeColor = System.Drawing.Color.White;
            this.checkBoxRunTestAtPeakPressure.Name = "checkBoxRunTestAtPeakPressure";
            this.checkBoxRunTestAtPeakPressure.UseVisualStyleBackColor = true;
            this.checkBoxRunTestAtPeakPressure.CheckedChanged += new System.EventHandler(this.checkBoxRunTestAtPeakPressure_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxAnalysis, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // WideBandAbsorbanceSetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Maroon;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "WideBandAbsorbanceSetupControl";
            this.groupBoxAnalysis.ResumeLayout(false);
            this.groupBoxAnalysis.PerformLayout();
            this.groupBoxNormativeData.ResumeLayout(false);
            this.groupBoxNormativeData.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZALNERO.Common.UI.Label nameOfSelectedTestLabel;
        private ZALNERO.Common.UI.TextBox nameOfSelectedTestTextBox;
        private ZALNERO.Common.UI.GroupBox groupBoxAnalysis;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.CheckBox checkBoxRunTestAtPeakPressure;
        private ZALNERO.Common.UI.GroupBox groupBoxNormativeData;
        private ZALNERO.Common.UI.CheckBox checkBoxcheckBoxShowNormDataFor_5_95_Range;
        private ZALNERO.Common.UI.CheckBox checkBoxShowNormDataFor_10_90_Range;
        private ZALNERO.Common.UI.CheckBox checkBoxSaveAbsCurve;
        private ZALNERO.Common.UI.TextBox textBoxDirectory;
        private ZALNERO.Common.UI.Label labelSaveFolder;
        private ZALNERO.Common.UI.Button buttonBrowse;
        private ZALNERO.Common.UI.ComboBox comboBoxDefaultAge;
        private ZALNERO.Common.UI.Label labeldefaultAge;
        private ZALNERO.Common.UI.CheckBox checkBoxShowWBAExamples;
        private ZALNERO.Common.UI.Label label1;
    }
}
