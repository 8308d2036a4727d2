namespace ZALNERO.DPOAE.DPSettingsUI
{
    partial class DPIOControl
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPIOControl));
            this.tableLayoutPanel3 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.labelNameOfSelectedTest = new ZALNERO.Common.UI.Label();
            this.groupBoxDPIOSettings = new ZALNERO.Common.UI.GroupBox();
            this.buttonAuto = new ZALNERO.Common.UI.Button();
            this.tabControl1 = new ZALNERO.Common.UI.TabControl();
            this.basic = new ZALNERO.Common.UI.TabPage();
            this.checkBoxRejectionLevelOff = new ZALNERO.Common.UI.CheckBox();
            this.labelRejectionLevelValue = new ZALNERO.Common.UI.Label();
            this.labelRejectionLevel = new ZALNERO.Common.UI.Label();
            this.sliderRejectionLevel = new ZALNERO.Common.UI.Slider();
            this.labelFrequency = new ZALNERO.Common.UI.Label();
            this.checkBoxRunDescending = new ZALNERO.Common.UI.CheckBox();
            this.sliderFrequency = new ZALNERO.Common.UI.Slider();
            this.labelFrequencyValue = new ZALNERO.Common.UI.Label();
            this.tabPage2 = new ZALNERO.Common.UI.TabPage();
            this.advancedFeaturesControl1 = new AdvancedFeaturesControl();
            this.textBoxLevel = new ZALNERO.Common.UI.TextBox();
            this.buttonRemove = new ZALNERO.Common.UI.Button();
            this.listBoxLevels = new ZALNERO.Common.UI.ListBox();
            this.labelLevel = new ZALNERO.Common.UI.Label();
            this.buttonAdd = new ZALNERO.Common.UI.Button();
            this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
            this.checkBoxAutoRun = new ZALNERO.Common.UI.CheckBox();
            this.commonDPSettingsControl1 = new CommonDPSettingsControl();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.nameOfSelectedTestLabel = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.textBox1 = new ZALNERO.Common.UI.TextBox();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBoxDPIOSettings.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.basic.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.labelNameOfSelectedTest, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.groupBoxDPIOSettings, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxAutoRun, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.commonDPSettingsControl1, 0, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // labelNameOfSelectedTest
            // 
            resources.ApplyResources(this.labelNameOfSelectedTest, "labelNameOfSelectedTest");
            this.labelNameOfSelectedTest.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelNameOfSelectedTest.BorderWidth = 1F;
            this.labelNameOfSelectedTest.Name = "labelNameOfSelectedTest";
            this.labelNameOfSelectedTest.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelNameOfSelectedTest.SubIndicatorItem01 = true;
            this.labelNameOfSelectedTest.SubText = "";
            this.labelNameOfSelectedTest.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // groupBoxDPIOSettings
            // 
            this.groupBoxDPIOSettings.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxDPIOSettings.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tableLayoutPanel3.SetColumnSpan(this.groupBoxDPIOSettings, 2);
            this.groupBoxDPIOSettings.Controls.Add(this.buttonAuto);
            this.groupBoxDPIOSettings.Controls.Add(this.tabControl1);
            this.groupBoxDPIOSettings.Controls.Add(this.textBoxLevel);
            this.groupBoxDPIOSettings.Controls.Add(this.buttonRemove);
            this.groupBoxDPIOSettings.Controls.Add(this.listBoxLevels);
            this.groupBoxDPIOSettings.Controls.Add(this.labelLevel);
            this.groupBoxDPIOSettings.Controls.Add(this.buttonAdd);
            resources.ApplyResources(this.groupBoxDPIOSettings, "groupBoxDPIOSettings");
            this.groupBoxDPIOSettings.MakeRoomForImage = false;
            this.groupBoxDPIOSettings.Name = "groupBoxDPIOSettings";
            this.groupBoxDPIOSettings.TabStop = false;
            // 
            // buttonAuto
            // 
            this.buttonAuto.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonAuto, "buttonAuto");
            this.buttonAuto.Name = "buttonAuto";
            this.buttonAuto.Click += new System.EventHandler(this.buttonAuto_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.basic);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.PaintType = ZALNERO.Common.UI.TabControl.PaintTypes.Flat;
            this.tabControl1.SelectedIndex = 0;
            // 
            // basic
            // 
            this.basic.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.basic.Controls.Add(this.checkBoxRejectionLevelOff);
            this.basic.Controls.Add(this.labelRejectionLevelValue);
            this.basic.Controls.Add(this.labelRejectionLevel);
            this.basic.Controls.Add(this.sliderRejectionLevel);
            this.basic.Controls.Add(this.labelFrequency);
            this.basic.Controls.Add(this.checkBoxRunDescending);
            this.basic.Controls.Add(this.sliderFrequency);
            this.basic.Controls.Add(this.labelFrequencyValue);
            resources.ApplyResources(this.basic, "basic");
            this.basic.Name = "basic";
            // 
            // checkBoxRejectionLevelOff
            // 
            resources.ApplyResources(this.checkBoxRejectionLevelOff, "checkBoxRejectionLevelOff");
            this.checkBoxRejectionLevelOff.ForeColor = System.Drawing.Color.White;
            this.checkBoxRejectionLevelOff.Name = "checkBoxRejectionLevelOff";
            this.checkBoxRejectionLevelOff.UseVisualStyleBackColor = true;
            this.checkBoxRejectionLevelOff.CheckedChanged += new System.EventHandler(this.checkBoxRejectionLevelOff_CheckedChanged);
            // 
            // labelRejectionLevelValue
            // 
            resources.ApplyResources(this.labelRejectionLevelValue, "labelRejectionLevelValue");
            this.labelRejectionLevelValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRejectionLevelValue.BorderWidth = 1F;
            this.labelRejectionLevelValue.Name = "labelRejectionLevelValue";
            this.labelRejectionLevelValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRejectionLevelValue.SubIndicatorItem01 = true;
            this.labelRejectionLevelValue.SubText = "";
            this.labelRejectionLevelValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelRejectionLevel
            // 
            this.labelRejectionLevel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRejectionLevel.BorderWidth = 1F;
            resources.ApplyResources(this.labelRejectionLevel, "labelRejectionLevel");
            this.labelRejectionLevel.Name = "labelRejectionLevel";
            this.labelRejectionLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRejectionLevel.RoundCorners = ZALNERO.Common.UI.Corners.TopRight;
            this.labelRejectionLevel.SubIndicatorItem01 = true;
            this.labelRejectionLevel.SubText = "";
            this.labelRejectionLevel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // sliderRejectionLevel
            // 
            this.sliderRejectionLevel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderRejectionLevel, "sliderRejectionLevel");
            this.sliderRejectionLevel.ForeColor = System.Drawing.Color.White;
            this.sliderRejectionLevel.Maximum = 30;
            this.sliderRejectionLevel.Minimum = -30;
            this.sliderRejectionLevel.Name = "sliderRejectionLevel";
            this.sliderRejectionLevel.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.Modern;
            this.sliderRejectionLevel.TabStop = true;
            this.sliderRejectionLevel.Value = 20;
            this.sliderRejectionLevel.ValueChanged += new System.EventHandler(this.sliderRejectionLevel_ValueChanged);
            // 
            // labelFrequency
            // 
            resources.ApplyResources(this.labelFrequency, "labelFrequency");
            this.labelFrequency.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelFrequency.BorderWidth = 1F;
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFrequency.SubIndicatorItem01 = true;
            this.labelFrequency.SubText = "";
            this.labelFrequency.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // checkBoxRunDescending
            // 
            resources.ApplyResources(this.checkBoxRunDescending, "checkBoxRunDescending");
            this.checkBoxRunDescending.ForeColor = System.Drawing.Color.White;
            this.checkBoxRunDescending.Name = "checkBoxRunDescending";
            this.checkBoxRunDescending.UseVisualStyleBackColor = true;
            this.checkBoxRunDescending.CheckedChanged += new System.EventHandler(this.checkBoxRunDescending_CheckedChanged);
            // 
            // sliderFrequency
            // 
            this.sliderFrequency.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderFrequency, "sliderFrequency");
            this.sliderFrequency.ForeColor = System.Drawing.Color.White;
            this.sliderFrequency.Maximum = 10000;
            this.sliderFrequency.Minimum = 500;
            this.sliderFrequency.Name = "sliderFrequency";
            this.sliderFrequency.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.Modern;
            this.sliderFrequency.TabStop = true;
            this.sliderFrequency.Value = 1000;
            this.sliderFrequency.ValueChanged += new System.EventHandler(this.sliderFrequency_ValueChanged);
            // 
            // labelFrequencyValue
            // 
            resources.ApplyResources(this.labelFrequencyValue, "labelFrequencyValue");
            this.labelFrequencyValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelFrequencyValue.BorderWidth = 1F;
            this.labelFrequencyValue.Name = "labelFrequencyValue";
            this.labelFrequencyValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFrequencyValue.SubIndicatorItem01 = true;
            this.labelFrequencyValue.SubText = "";
            this.labelFrequencyValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPage2.Controls.Add(this.advancedFeaturesControl1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            // 
            // advancedFeaturesControl1
            // 
            this.advancedFeaturesControl1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.advancedFeaturesControl1, "advancedFeaturesControl1");
            this.advancedFeaturesControl1.HasPressure = true;
            this.advancedFeaturesControl1.IsDirty = false;
            this.advancedFeaturesControl1.Name = "advancedFeaturesControl1";
            // 
            // textBoxLevel
            // 
            this.textBoxLevel.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxLevel.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxLevel, "textBoxLevel");
            this.textBoxLevel.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxLevel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxLevel.Name = "textBoxLevel";
            this.textBoxLevel.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxLevel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxLevel_KeyDown);
            this.textBoxLevel.Validated += new System.EventHandler(this.textBoxLevel_Validated);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // listBoxLevels
            // 
            this.listBoxLevels.BackColor = System.Drawing.Color.Transparent;
            this.listBoxLevels.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxLevels.ForeColor = System.Drawing.Color.Black;
            this.listBoxLevels.FormattingEnabled = true;
            resources.ApplyResources(this.listBoxLevels, "listBoxLevels");
            this.listBoxLevels.Name = "listBoxLevels";
            this.listBoxLevels.SelectedIndexChanged += new System.EventHandler(this.listBoxLevels_SelectedIndexChanged);
            // 
            // labelLevel
            // 
            resources.ApplyResources(this.labelLevel, "labelLevel");
            this.labelLevel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelLevel.BorderWidth = 1F;
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelLevel.SubIndicatorItem01 = true;
            this.labelLevel.SubText = "";
            this.labelLevel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // buttonAdd
            // 
            this.buttonAdd.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // nameOfSelectedTestTextBox
            // 
            resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // checkBoxAutoRun
            // 
            resources.ApplyResources(this.checkBoxAutoRun, "checkBoxAutoRun");
            this.checkBoxAutoRun.Checked = true;
            this.checkBoxAutoRun.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoRun.ForeColor = System.Drawing.Color.White;
            this.checkBoxAutoRun.Name = "checkBoxAutoRun";
            this.checkBoxAutoRun.UseVisualStyleBackColor = true;
            this.checkBoxAutoRun.CheckedChanged += new System.EventHandler(this.AutoRunEnabled_CheckedChanged);
            // 
            // commonDPSettingsControl1
            // 
            this.commonDPSettingsControl1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.SetColumnSpan(this.commonDPSettingsControl1, 2);
            resources.ApplyResources(this.commonDPSettingsControl1, "commonDPSettingsControl1");
            this.commonDPSettingsControl1.Name = "commonDPSettingsControl1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nameOfSelectedTestLabel.SubIndicatorItem01 = true;
            this.nameOfSelectedTestLabel.SubText = "";
            this.nameOfSelectedTestLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBox1
            // 
            this.textBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox1.Name = "textBox1";
            this.textBox1.RegularExpression = null;
            this.textBox1.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // DPIOControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Name = "DPIOControl";
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBoxDPIOSettings.ResumeLayout(false);
            this.groupBoxDPIOSettings.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.basic.ResumeLayout(false);
            this.basic.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Label nameOfSelectedTestLabel;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;
        private ZALNERO.Common.UI.Label label1;
        private ZALNERO.Common.UI.TextBox textBox1;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel3;
        private ZALNERO.Common.UI.Label labelNameOfSelectedTest;
        private ZALNERO.Common.UI.GroupBox groupBoxDPIOSettings;
        private ZALNERO.Common.UI.Label labelLevel;
        private ZALNERO.Common.UI.Button buttonAdd;
        private ZALNERO.Common.UI.Button buttonRemove;
        private ZALNERO.Common.UI.ListBox listBoxLevels;
        private ZALNERO.Common.UI.TextBox nameOfSelectedTestTextBox;
        private ZALNERO.Common.UI.TextBox textBoxLevel;
        private ZALNERO.Common.UI.TabControl tabControl1;
        private ZALNERO.Common.UI.TabPage tabPage2;
        private ZALNERO.Common.UI.TabPage basic;
        private ZALNERO.Common.UI.Label labelFrequency;
        private ZALNERO.Common.UI.CheckBox checkBoxRunDescending;
        private ZALNERO.Common.UI.Slider sliderFrequency;
        private ZALNERO.Common.UI.Label labelFrequencyValue;
        private AdvancedFeaturesControl advancedFeaturesControl1;
        private ZALNERO.Common.UI.CheckBox checkBoxAutoRun;
        private ZALNERO.Common.UI.Label labelRejectionLevelValue;
        private ZALNERO.Common.UI.Label labelRejectionLevel;
        private ZALNERO.Common.UI.Slider sliderRejectionLevel;
        private ZALNERO.Common.UI.CheckBox checkBoxRejectionLevelOff;
        private ZALNERO.Common.UI.Button buttonAuto;
        private ZALNERO.Common.UI.ToolTip toolTip1;
        private CommonDPSettingsControl commonDPSettingsControl1;
    }
}
