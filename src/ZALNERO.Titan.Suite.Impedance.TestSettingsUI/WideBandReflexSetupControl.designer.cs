using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.Common.UI;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    partial class WideBandReflexSetupControl
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox1;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.GroupBox groupBox2;
        private SubReflexesControl subReflexesControl;
        private ZALNERO.Common.UI.TextBox nameOfSelectedTestTextBox;
        private ZALNERO.Common.UI.Label nameOfSelectedTestLabel;
        private ZALNERO.Common.UI.GroupBox groupBox1;
        private ZALNERO.Common.UI.GroupBox groupBox3;
        private ZALNERO.Common.UI.GroupBox generalParametersGroupBox;
        private ZALNERO.Common.UI.CheckBox checkBoxPrintOnlyTwo;
        private ZALNERO.Common.UI.ComboBox testStopCriteriaComboBox;
        private ZALNERO.Common.UI.Label testStopCriteriaLabel;
        private ZALNERO.Common.UI.GroupBox reflexGrowthParametersGroupBox;
        private ZALNERO.Common.UI.Panel confirmationPanel;
        private ZALNERO.Common.UI.RadioButton radioButtonAtNextlevel;
        private ZALNERO.Common.UI.RadioButton radioButtonAtSamelevel;
        private ZALNERO.Common.UI.RadioButton radioButtonNone;
        private ZALNERO.Common.UI.Label labelConfirmation;
        private ZALNERO.Common.UI.ComboBox levelIncreaseComboBox;
        private ZALNERO.Common.UI.Label levelIncreaseLabel;
        private ZALNERO.Common.UI.RadioButton autoStopRadioButton;
        private ZALNERO.Common.UI.RadioButton FixedNumberOfReflexesRadioButton;
        private ZALNERO.Common.UI.RadioButton fixedIntensitiesRadiioButton;
        private ZALNERO.Common.UI.RadioButton reflexGrowthRadioButton;
        private ZALNERO.Common.UI.CheckBox checkBoxShowWavePanel;
        private ZALNERO.Common.UI.RadioButton radioButtonReflexFrequencyDomain;
        private ZALNERO.Common.UI.RadioButton radioButtonReflexTimeDomain;
        private ZALNERO.Common.UI.GroupBox groupBox7;
        private ZALNERO.Common.UI.CheckBox AGCcheckBox;
        private ZALNERO.Common.UI.GroupBox gbScale;
        private ZALNERO.Common.UI.ComboBox comboBoxScale;
        private ZALNERO.Common.UI.GroupBox groupBoxPressureSettings;
        private ZALNERO.Common.UI.Label peakPressureOffsetLabel;
        private ZALNERO.Common.UI.SetupScrollBar peakPressureOffsetScrollBar;
        private ZALNERO.Common.UI.CheckBox noPressureCompensationCheckBox;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.RadioButton radioButtonYoungAgeCategory;
        private ZALNERO.Common.UI.RadioButton radioButtonOldAgeCategory;
        private ZALNERO.Common.UI.Label labelPrintOnlyTwo;
      
        #region Windows Form Designer generated code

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
            this.menuGroupBox1 = new ZALNERO.Common.UI.MenuGroupBox();
            this.groupBox7 = new ZALNERO.Common.UI.GroupBox();
            this.AGCcheckBox = new ZALNERO.Common.UI.CheckBox();
            this.gbScale = new ZALNERO.Common.UI.GroupBox();
            this.comboBoxScale = new ZALNERO.Common.UI.ComboBox();
            this.groupBoxPressureSettings = new ZALNERO.Common.UI.GroupBox();
            this.peakPressureOffsetLabel = new ZALNERO.Common.UI.Label();
            this.peakPressureOffsetScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.noPressureCompensationCheckBox = new ZALNERO.Common.UI.CheckBox();
            this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
            this.subReflexesControl = new ZALNERO.Titan.Suite.Impedance.TestSettingsUI.SubReflexesControl();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
            this.nameOfSelectedTestLabel = new ZALNERO.Common.UI.Label();
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.radioButtonYoungAgeCategory = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonOldAgeCategory = new ZALNERO.Common.UI.RadioButton();
            this.groupBox3 = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxShowWavePanel = new ZALNERO.Common.UI.CheckBox();
            this.radioButtonReflexFrequencyDomain = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonReflexTimeDomain = new ZALNERO.Common.UI.RadioButton();
            this.generalParametersGroupBox = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxPrintOnlyTwo = new ZALNERO.Common.UI.CheckBox();
            this.testStopCriteriaComboBox = new ZALNERO.Common.UI.ComboBox();
            this.testStopCriteriaLabel = new ZALNERO.Common.UI.Label();
            this.reflexGrowthParametersGroupBox = new ZALNERO.Common.UI.GroupBox();
            this.confirmationPanel = new ZALNERO.Common.UI.Panel();
            this.radioButtonAtNextlevel = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonAtSamelevel = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonNone = new ZALNERO.Common.UI.RadioButton();
            this.labelConfirmation = new ZALNERO.Common.UI.Label();
            this.levelIncreaseComboBox = new ZALNERO.Common.UI.ComboBox();
            this.levelIncreaseLabel = new ZALNERO.Common.UI.Label();
            this.autoStopRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.FixedNumberOfReflexesRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.fixedIntensitiesRadiioButton = new ZALNERO.Common.UI.RadioButton();
            this.reflexGrowthRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.labelPrintOnlyTwo = new ZALNERO.Common.UI.Label();
            this.menuGroupBox1.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.gbScale.SuspendLayout();
            this.groupBoxPressureSettings.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.generalParametersGroupBox.SuspendLayout();
            this.reflexGrowthParametersGroupBox.SuspendLayout();
            this.confirmationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuGroupBox1
            // 
            this.menuGroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.menuGroupBox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox1.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBox1.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.DoubleLinePaint;
            this.menuGroupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.menuGroupBox1, 2);
            this.menuGroupBox1.Controls.Add(this.groupBox7);
            this.menuGroupBox1.Controls.Add(this.gbScale);
            this.menuGroupBox1.Controls.Add(this.groupBoxPressureSettings);
            this.menuGroupBox1.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox1.HideControlsInCaption = false;
            this.menuGroupBox1.Location = new System.Drawing.Point(3, 695);
            this.menuGroupBox1.Margin = new System.Windows.Forms.Padding(3);
            this.menuGroupBox1.Name = "menuGroupBox1";
            this.menuGroupBox1.Padding = new System.Windows.Forms.Padding(12, 30, 12, 8);
            this.menuGroupBox1.RoundedCorners = ZALNERO.Common.UI.Corners.All;
            this.menuGroupBox1.Size = new System.Drawing.Size(584, 272);
            this.menuGroupBox1.TabIndex = 26;
            this.menuGroupBox1.Text = "Advanced";
            // 
            // groupBox7
            // 
            this.groupBox7.CaptionFormat = ZALNERO.Common.UI.Wrap.Normal;
            this.groupBox7.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox7.Controls.Add(this.AGCcheckBox);
            this.groupBox7.Enabled = false;
            this.groupBox7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.groupBox7.Location = new System.Drawing.Point(300, 33);
            this.groupBox7.MakeRoomForImage = false;
            this.groupBox7.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Filled;
            this.groupBox7.Size = new System.Drawing.Size(270, 90);
            this.groupBox7.TabIndex = 94;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "AGC on IPSI & Contra insert phones";
            // 
            // AGCcheckBox
            // 
            this.AGCcheckBox.Appearance = System.Windows.Forms.Appearance.Normal;
            this.AGCcheckBox.AutoSize = true;
            this.AGCcheckBox.Enabled = false;
            this.AGCcheckBox.ForeColor = System.Drawing.Color.White;
            this.AGCcheckBox.Image = null;
            this.AGCcheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.AGCcheckBox.Location = new System.Drawing.Point(12, 45);
            this.AGCcheckBox.MinimumSize = new System.Drawing.Size(0, 0);
            this.AGCcheckBox.Name = "AGCcheckBox";
            this.AGCcheckBox.Size = new System.Drawing.Size(112, 20);
            this.AGCcheckBox.TabIndex = 0;
            this.AGCcheckBox.Text = "AGC on stimulus";
            this.AGCcheckBox.UseVisualStyleBackColor = true;
            this.AGCcheckBox.CheckedChanged += new System.EventHandler(this.AGCcheckBox_CheckedChanged);
            // 
            // gbScale
            // 
            this.gbScale.CaptionFormat = ZALNERO.Common.UI.Wrap.Normal;
            this.gbScale.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.gbScale.Controls.Add(this.comboBoxScale);
            this.gbScale.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.gbScale.Location = new System.Drawing.Point(17, 33);
            this.gbScale.MakeRoomForImage = false;
            this.gbScale.MinimumSize = new System.Drawing.Size(0, 0);
            this.gbScale.Name = "gbScale";
            this.gbScale.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Filled;
            this.gbScale.Size = new System.Drawing.Size(270, 90);
            this.gbScale.TabIndex = 93;
            this.gbScale.TabStop = false;
            this.gbScale.Text = "Scale";
            // 
            // comboBoxScale
            // 
            this.comboBoxScale.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxScale.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxScale.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.comboBoxScale.FormattingEnabled = true;
            this.comboBoxScale.IntegralHeight = false;
            this.comboBoxScale.Location = new System.Drawing.Point(12, 45);
            this.comboBoxScale.Name = "comboBoxScale";
            this.comboBoxScale.Size = new System.Drawing.Size(159, 22);
            this.comboBoxScale.TabIndex = 0;
            this.comboBoxScale.SelectionChangeCommitted += new System.EventHandler(this.comboBoxScale_SelectionChangeCommitted);
            // 
            // groupBoxPressureSettings
            // 
            this.groupBoxPressureSettings.CaptionFormat = ZALNERO.Common.UI.Wrap.Normal;
            this.groupBoxPressureSettings.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxPressureSettings.Controls.Add(this.peakPressureOffsetLabel);
            this.groupBoxPressureSettings.Controls.Add(this.peakPressureOffsetScrollBar);
            this.groupBoxPressureSettings.Controls.Add(this.noPressureCompensationCheckBox);
            this.groupBoxPressureSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.groupBoxPressureSettings.Location = new System.Drawing.Point(15, 129);
            this.groupBoxPressureSettings.MakeRoomForImage = false;
            this.groupBoxPressureSettings.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxPressureSettings.Name = "groupBoxPressureSettings";
            this.groupBoxPressureSettings.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Filled;
            this.groupBoxPressureSettings.Size = new System.Drawing.Size(270, 145);
            this.groupBoxPressureSettings.TabIndex = 92;
            this.groupBoxPressureSettings.TabStop = false;
            this.groupBoxPressureSettings.Text = "Pressure settings";
            // 
            // peakPressureOffsetLabel
            // 
            this.peakPressureOffsetLabel.AutoSize = true;
            this.peakPressureOffsetLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.peakPressureOffsetLabel.BorderWidth = 1F;
            this.peakPressureOffsetLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.peakPressureOffsetLabel.Location = new System.Drawing.Point(12, 42);
            this.peakPressureOffsetLabel.Name = "peakPressureOffsetLabel";
            this.peakPressureOffsetLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.peakPressureOffsetLabel.Size = new System.Drawing.Size(110, 14);
            this.peakPressureOffsetLabel.SubIndicatorItem01 = true;
            this.peakPressureOffsetLabel.SubText = "";
            this.peakPressureOffsetLabel.SubTextColor = System.Drawing.Color.DarkGray;
            this.peakPressureOffsetLabel.TabIndex = 88;
            this.peakPressureOffsetLabel.Text = "Peak pressure offset ";
            // 
            // peakPressureOffsetScrollBar
            // 
            this.peakPressureOffsetScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.peakPressureOffsetScrollBar.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.peakPressureOffsetScrollBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.peakPressureOffsetScrollBar.LargeChange = 5;
            this.peakPressureOffsetScrollBar.Location = new System.Drawing.Point(12, 59);
            this.peakPressureOffsetScrollBar.Maximum = 50;
            this.peakPressureOffsetScrollBar.Minimum = -50;
            this.peakPressureOffsetScrollBar.Name = "peakPressureOffsetScrollBar";
            this.peakPressureOffsetScrollBar.Size = new System.Drawing.Size(200, 18);
            this.peakPressureOffsetScrollBar.TabIndex = 87;
            this.peakPressureOffsetScrollBar.TabStop = true;
            this.peakPressureOffsetScrollBar.ValueChanged += new System.EventHandler(this.peakPressureOffsetScrollBar_ValueChanged);
            // 
            // noPressureCompensationCheckBox
            // 
            this.noPressureCompensationCheckBox.Appearance = System.Windows.Forms.Appearance.Normal;
            this.noPressureCompensationCheckBox.AutoSize = true;
            this.noPressureCompensationCheckBox.ForeColor = System.Drawing.Color.White;
            this.noPressureCompensationCheckBox.Image = null;
            this.noPressureCompensationCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.noPressureCompensationCheckBox.Location = new System.Drawing.Point(12, 108);
            this.noPressureCompensationCheckBox.MinimumSize = new System.Drawing.Size(0, 0);
            this.noPressureCompensationCheckBox.Name = "noPressureCompensationCheckBox";
            this.noPressureCompensationCheckBox.Size = new System.Drawing.Size(163, 20);
            this.noPressureCompensationCheckBox.TabIndex = 0;
            this.noPressureCompensationCheckBox.Text = "No pressure compensation";
            this.noPressureCompensationCheckBox.UseVisualStyleBackColor = false;
            this.noPressureCompensationCheckBox.CheckedChanged += new System.EventHandler(this.noPressureCompensationCheckBox_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.Normal;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox2, 2);
            this.groupBox2.Controls.Add(this.subReflexesControl);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.groupBox2.Location = new System.Drawing.Point(3, 463);
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(0, 28, 15, 15);
            this.groupBox2.Size = new System.Drawing.Size(584, 226);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Stimuli parameters";
            // 
            // subReflexesControl
            // 
            this.subReflexesControl.BackColor = System.Drawing.Color.Transparent;
            this.subReflexesControl.CanMeasureIpsi = false;
            this.subReflexesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subReflexesControl.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.subReflexesControl.IncreaseLevel = 10;
            this.subReflexesControl.Location = new System.Drawing.Point(0, 40);
            this.subReflexesControl.Name = "subReflexesControl";
            this.subReflexesControl.Size = new System.Drawing.Size(569, 171);
            this.subReflexesControl.StartStopLevelVisible = true;
            this.subReflexesControl.TabIndex = 0;
            this.subReflexesControl.Testtype = ZALNERO.Titan.Suite.Impedance.Enums.TestType.reflexGrowth;
            this.subReflexesControl.Load += new System.EventHandler(this.subReflexesControl_Load);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.menuGroupBox1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 400F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 232F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 278F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(590, 915);
            this.tableLayoutPanel1.TabIndex = 24;
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.nameOfSelectedTestTextBox.AutoSize = false;
            this.nameOfSelectedTestTextBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Location = new System.Drawing.Point(2, 22);
            this.nameOfSelectedTestTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.RegularExpression = null;
            this.nameOfSelectedTestTextBox.Size = new System.Drawing.Size(200, 26);
            this.nameOfSelectedTestTextBox.TabIndex = 19;
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // nameOfSelectedTestLabel
            // 
            this.nameOfSelectedTestLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.nameOfSelectedTestLabel.AutoSize = true;
            this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.nameOfSelectedTestLabel.Location = new System.Drawing.Point(7, 3);
            this.nameOfSelectedTestLabel.Margin = new System.Windows.Forms.Padding(7, 0, 2, 0);
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nameOfSelectedTestLabel.Size = new System.Drawing.Size(113, 14);
            this.nameOfSelectedTestLabel.SubIndicatorItem01 = true;
            this.nameOfSelectedTestLabel.SubText = "";
            this.nameOfSelectedTestLabel.SubTextColor = System.Drawing.Color.DarkGray;
            this.nameOfSelectedTestLabel.TabIndex = 18;
            this.nameOfSelectedTestLabel.Text = "Name of selected test";
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.Normal;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.generalParametersGroupBox);
            this.groupBox1.Controls.Add(this.reflexGrowthParametersGroupBox);
            this.groupBox1.Controls.Add(this.fixedIntensitiesRadiioButton);
            this.groupBox1.Controls.Add(this.reflexGrowthRadioButton);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.groupBox1.Location = new System.Drawing.Point(3, 63);
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(584, 394);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Reflex parameters";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonYoungAgeCategory);
            this.panel1.Controls.Add(this.radioButtonOldAgeCategory);
            this.panel1.Location = new System.Drawing.Point(12, 325);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(275, 60);
            this.panel1.TabIndex = 96;
            // 
            // radioButtonYoungAgeCategory
            // 
            this.radioButtonYoungAgeCategory.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonYoungAgeCategory.AutoSize = true;
            this.radioButtonYoungAgeCategory.ForeColor = System.Drawing.Color.White;
            this.radioButtonYoungAgeCategory.Image = null;
            this.radioButtonYoungAgeCategory.Location = new System.Drawing.Point(12, 3);
            this.radioButtonYoungAgeCategory.Name = "radioButtonYoungAgeCategory";
            this.radioButtonYoungAgeCategory.Size = new System.Drawing.Size(80, 20);
            this.radioButtonYoungAgeCategory.TabIndex = 97;
            this.radioButtonYoungAgeCategory.TabStop = true;
            this.radioButtonYoungAgeCategory.Text = "Young age";
            this.radioButtonYoungAgeCategory.UseVisualStyleBackColor = true;

            // 
            // radioButtonOldAgeCategory
            // 
            this.radioButtonOldAgeCategory.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonOldAgeCategory.AutoSize = true;
            this.radioButtonOldAgeCategory.ForeColor = System.Drawing.Color.White;
            this.radioButtonOldAgeCategory.Image = null;
            this.radioButtonOldAgeCategory.Location = new System.Drawing.Point(12, 29);
            this.radioButtonOldAgeCategory.Name = "radioButtonOldAgeCategory";
            this.radioButtonOldAgeCategory.Size = new System.Drawing.Size(66, 20);
            this.radioButtonOldAgeCategory.TabIndex = 98;
            this.radioButtonOldAgeCategory.TabStop = true;
            this.radioButtonOldAgeCategory.Text = "Old age";
            this.radioButtonOldAgeCategory.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = ZALNERO.Common.UI.Wrap.Normal;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.checkBoxShowWavePanel);
            this.groupBox3.Controls.Add(this.radioButtonReflexFrequencyDomain);
            this.groupBox3.Controls.Add(this.radioButtonReflexTimeDomain);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.groupBox3.Location = new System.Drawing.Point(12, 31);
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(558, 100);
            this.groupBox3.TabIndex = 95;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Default view";
            // 
            // checkBoxShowWavePanel
            // 
            this.checkBoxShowWavePanel.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxShowWavePanel.AutoSize = true;
            this.checkBoxShowWavePanel.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowWavePanel.Image = null;
            this.checkBoxShowWavePanel.Location = new System.Drawing.Point(288, 44);
            this.checkBoxShowWavePanel.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShowWavePanel.Name = "checkBoxShowWavePanel";
            this.checkBoxShowWavePanel.Size = new System.Drawing.Size(197, 20);
            this.checkBoxShowWavePanel.TabIndex = 7;
            this.checkBoxShowWavePanel.Text = "Show waveform acquisition panel";
            this.checkBoxShowWavePanel.UseVisualStyleBackColor = true;
            this.checkBoxShowWavePanel.CheckedChanged += new System.EventHandler(this.checkBoxShowWavePanel_CheckedChanged);
            // 
            // radioButtonReflexFrequencyDomain
            // 
            this.radioButtonReflexFrequencyDomain.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonReflexFrequencyDomain.AutoSize = true;
            this.radioButtonReflexFrequencyDomain.ForeColor = System.Drawing.Color.White;
            this.radioButtonReflexFrequencyDomain.Image = null;
            this.radioButtonReflexFrequencyDomain.Location = new System.Drawing.Point(12, 67);
            this.radioButtonReflexFrequencyDomain.Name = "radioButtonReflexFrequencyDomain";
            this.radioButtonReflexFrequencyDomain.Size = new System.Drawing.Size(151, 20);
            this.radioButtonReflexFrequencyDomain.TabIndex = 6;
            this.radioButtonReflexFrequencyDomain.TabStop = true;
            this.radioButtonReflexFrequencyDomain.Text = "Reflex frequency domain";
            this.radioButtonReflexFrequencyDomain.UseVisualStyleBackColor = true;
            this.radioButtonReflexFrequencyDomain.CheckedChanged += new System.EventHandler(this.radioButtonReflexFrequencyDomain_CheckedChanged);
            // 
            // radioButtonReflexTimeDomain
            // 
            this.radioButtonReflexTimeDomain.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonReflexTimeDomain.AutoSize = true;
            this.radioButtonReflexTimeDomain.ForeColor = System.Drawing.Color.White;
            this.radioButtonReflexTimeDomain.Image = null;
            this.radioButtonReflexTimeDomain.Location = new System.Drawing.Point(12, 43);
            this.radioButtonReflexTimeDomain.Name = "radioButtonReflexTimeDomain";
            this.radioButtonReflexTimeDomain.Size = new System.Drawing.Size(124, 20);
            this.radioButtonReflexTimeDomain.TabIndex = 5;
            this.radioButtonReflexTimeDomain.TabStop = true;
            this.radioButtonReflexTimeDomain.Text = "Reflex time domain";
            this.radioButtonReflexTimeDomain.UseVisualStyleBackColor = true;
            this.radioButtonReflexTimeDomain.CheckedChanged += new System.EventHandler(this.radioButtonReflexTimeDomain_CheckedChanged);
            // 
            // generalParametersGroupBox
            // 
            this.generalParametersGroupBox.CaptionFormat = ZALNERO.Common.UI.Wrap.Normal;
            this.generalParametersGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.generalParametersGroupBox.Controls.Add(this.labelPrintOnlyTwo);
            this.generalParametersGroupBox.Controls.Add(this.checkBoxPrintOnlyTwo);
            this.generalParametersGroupBox.Controls.Add(this.testStopCriteriaComboBox);
            this.generalParametersGroupBox.Controls.Add(this.testStopCriteriaLabel);
            this.generalParametersGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.generalParametersGroupBox.Location = new System.Drawing.Point(295, 167);
            this.generalParametersGroupBox.MakeRoomForImage = false;
            this.generalParametersGroupBox.MinimumSize = new System.Drawing.Size(0, 0);
            this.generalParametersGroupBox.Name = "generalParametersGroupBox";
            this.generalParametersGroupBox.Size = new System.Drawing.Size(275, 152);
            this.generalParametersGroupBox.TabIndex = 94;
            this.generalParametersGroupBox.TabStop = false;
            this.generalParametersGroupBox.Text = "General parameters";
            // 
            // checkBoxPrintOnlyTwo
            // 
            this.checkBoxPrintOnlyTwo.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxPrintOnlyTwo.AutoSize = true;
            this.checkBoxPrintOnlyTwo.ForeColor = System.Drawing.Color.White;
            this.checkBoxPrintOnlyTwo.Image = null;
            this.checkBoxPrintOnlyTwo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxPrintOnlyTwo.Location = new System.Drawing.Point(17, 86);
            this.checkBoxPrintOnlyTwo.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxPrintOnlyTwo.Name = "checkBoxPrintOnlyTwo";
            this.checkBoxPrintOnlyTwo.Size = new System.Drawing.Size(15, 14);
            this.checkBoxPrintOnlyTwo.TabIndex = 81;
            this.checkBoxPrintOnlyTwo.UseVisualStyleBackColor = true;
            this.checkBoxPrintOnlyTwo.CheckedChanged += new System.EventHandler(this.checkBoxPrintOnlyTwo_CheckedChanged);
            // 
            // testStopCriteriaComboBox
            // 
            this.testStopCriteriaComboBox.BackColor = System.Drawing.Color.Transparent;
            this.testStopCriteriaComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.testStopCriteriaComboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.testStopCriteriaComboBox.FormattingEnabled = true;
            this.testStopCriteriaComboBox.IntegralHeight = false;
            this.testStopCriteriaComboBox.Location = new System.Drawing.Point(17, 55);
            this.testStopCriteriaComboBox.Name = "testStopCriteriaComboBox";
            this.testStopCriteriaComboBox.Size = new System.Drawing.Size(145, 22);
            this.testStopCriteriaComboBox.TabIndex = 79;
            this.testStopCriteriaComboBox.SelectionChangeCommitted += new System.EventHandler(this.testStopCriteriaComboBox_SelectionChangeCommitted);
            // 
            // testStopCriteriaLabel
            // 
            this.testStopCriteriaLabel.AutoSize = true;
            this.testStopCriteriaLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.testStopCriteriaLabel.BorderWidth = 1F;
            this.testStopCriteriaLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.testStopCriteriaLabel.Location = new System.Drawing.Point(14, 40);
            this.testStopCriteriaLabel.Name = "testStopCriteriaLabel";
            this.testStopCriteriaLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.testStopCriteriaLabel.Size = new System.Drawing.Size(91, 14);
            this.testStopCriteriaLabel.SubIndicatorItem01 = true;
            this.testStopCriteriaLabel.SubText = "";
            this.testStopCriteriaLabel.SubTextColor = System.Drawing.Color.DarkGray;
            this.testStopCriteriaLabel.TabIndex = 80;
            this.testStopCriteriaLabel.Text = "Threshold criteria";
            // 
            // reflexGrowthParametersGroupBox
            // 
            this.reflexGrowthParametersGroupBox.CaptionFormat = ZALNERO.Common.UI.Wrap.Normal;
            this.reflexGrowthParametersGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.reflexGrowthParametersGroupBox.Controls.Add(this.confirmationPanel);
            this.reflexGrowthParametersGroupBox.Controls.Add(this.levelIncreaseComboBox);
            this.reflexGrowthParametersGroupBox.Controls.Add(this.levelIncreaseLabel);
            this.reflexGrowthParametersGroupBox.Controls.Add(this.autoStopRadioButton);
            this.reflexGrowthParametersGroupBox.Controls.Add(this.FixedNumberOfReflexesRadioButton);
            this.reflexGrowthParametersGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.reflexGrowthParametersGroupBox.Location = new System.Drawing.Point(12, 167);
            this.reflexGrowthParametersGroupBox.MakeRoomForImage = false;
            this.reflexGrowthParametersGroupBox.MinimumSize = new System.Drawing.Size(0, 0);
            this.reflexGrowthParametersGroupBox.Name = "reflexGrowthParametersGroupBox";
            this.reflexGrowthParametersGroupBox.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Filled;
            this.reflexGrowthParametersGroupBox.Size = new System.Drawing.Size(275, 152);
            this.reflexGrowthParametersGroupBox.TabIndex = 93;
            this.reflexGrowthParametersGroupBox.TabStop = false;
            this.reflexGrowthParametersGroupBox.Text = "Reflex growth parameters";
            // 
            // confirmationPanel
            // 
            this.confirmationPanel.Controls.Add(this.radioButtonAtNextlevel);
            this.confirmationPanel.Controls.Add(this.radioButtonAtSamelevel);
            this.confirmationPanel.Controls.Add(this.radioButtonNone);
            this.confirmationPanel.Controls.Add(this.labelConfirmation);
            this.confirmationPanel.Location = new System.Drawing.Point(163, 40);
            this.confirmationPanel.Name = "confirmationPanel";
            this.confirmationPanel.Size = new System.Drawing.Size(112, 112);
            this.confirmationPanel.TabIndex = 78;
            // 
            // radioButtonAtNextlevel
            // 
            this.radioButtonAtNextlevel.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonAtNextlevel.AutoSize = true;
            this.radioButtonAtNextlevel.ForeColor = System.Drawing.Color.White;
            this.radioButtonAtNextlevel.Image = null;
            this.radioButtonAtNextlevel.Location = new System.Drawing.Point(3, 77);
            this.radioButtonAtNextlevel.Name = "radioButtonAtNextlevel";
            this.radioButtonAtNextlevel.Size = new System.Drawing.Size(89, 20);
            this.radioButtonAtNextlevel.TabIndex = 82;
            this.radioButtonAtNextlevel.TabStop = true;
            this.radioButtonAtNextlevel.Text = "At next level";
            this.radioButtonAtNextlevel.UseVisualStyleBackColor = true;
            this.radioButtonAtNextlevel.CheckedChanged += new System.EventHandler(this.radioButtonAtNextlevel_CheckedChanged);
            // 
            // radioButtonAtSamelevel
            // 
            this.radioButtonAtSamelevel.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonAtSamelevel.AutoSize = true;
            this.radioButtonAtSamelevel.ForeColor = System.Drawing.Color.White;
            this.radioButtonAtSamelevel.Image = null;
            this.radioButtonAtSamelevel.Location = new System.Drawing.Point(3, 54);
            this.radioButtonAtSamelevel.Name = "radioButtonAtSamelevel";
            this.radioButtonAtSamelevel.Size = new System.Drawing.Size(94, 20);
            this.radioButtonAtSamelevel.TabIndex = 81;
            this.radioButtonAtSamelevel.TabStop = true;
            this.radioButtonAtSamelevel.Text = "At same level";
            this.radioButtonAtSamelevel.UseVisualStyleBackColor = true;
            this.radioButtonAtSamelevel.CheckedChanged += new System.EventHandler(this.radioButtonAtSamelevel_CheckedChanged);
            // 
            // radioButtonNone
            // 
            this.radioButtonNone.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonNone.AutoSize = true;
            this.radioButtonNone.ForeColor = System.Drawing.Color.White;
            this.radioButtonNone.Image = null;
            this.radioButtonNone.Location = new System.Drawing.Point(3, 31);
            this.radioButtonNone.Name = "radioButtonNone";
            this.radioButtonNone.Size = new System.Drawing.Size(53, 20);
            this.radioButtonNone.TabIndex = 80;
            this.radioButtonNone.TabStop = true;
            this.radioButtonNone.Text = "None";
            this.radioButtonNone.UseVisualStyleBackColor = true;
            this.radioButtonNone.CheckedChanged += new System.EventHandler(this.radioButtonNone_CheckedChanged);
            // 
            // labelConfirmation
            // 
            this.labelConfirmation.AutoSize = true;
            this.labelConfirmation.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelConfirmation.BorderWidth = 1F;
            this.labelConfirmation.Location = new System.Drawing.Point(4, 9);
            this.labelConfirmation.Name = "labelConfirmation";
            this.labelConfirmation.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelConfirmation.Size = new System.Drawing.Size(72, 14);
            this.labelConfirmation.SubIndicatorItem01 = true;
            this.labelConfirmation.SubText = "";
            this.labelConfirmation.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelConfirmation.TabIndex = 79;
            this.labelConfirmation.Text = "Confirmation:";
            // 
            // levelIncreaseComboBox
            // 
            this.levelIncreaseComboBox.BackColor = System.Drawing.Color.Transparent;
            this.levelIncreaseComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.levelIncreaseComboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.levelIncreaseComboBox.FormattingEnabled = true;
            this.levelIncreaseComboBox.IntegralHeight = false;
            this.levelIncreaseComboBox.Location = new System.Drawing.Point(12, 55);
            this.levelIncreaseComboBox.Name = "levelIncreaseComboBox";
            this.levelIncreaseComboBox.Size = new System.Drawing.Size(145, 22);
            this.levelIncreaseComboBox.TabIndex = 69;
            this.levelIncreaseComboBox.SelectedIndexChanged += new System.EventHandler(this.levelIncreaseComboBox_SelectedIndexChanged);
            // 
            // levelIncreaseLabel
            // 
            this.levelIncreaseLabel.AutoSize = true;
            this.levelIncreaseLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.levelIncreaseLabel.BorderWidth = 1F;
            this.levelIncreaseLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.levelIncreaseLabel.Location = new System.Drawing.Point(12, 40);
            this.levelIncreaseLabel.Name = "levelIncreaseLabel";
            this.levelIncreaseLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.levelIncreaseLabel.Size = new System.Drawing.Size(75, 14);
            this.levelIncreaseLabel.SubIndicatorItem01 = true;
            this.levelIncreaseLabel.SubText = "";
            this.levelIncreaseLabel.SubTextColor = System.Drawing.Color.DarkGray;
            this.levelIncreaseLabel.TabIndex = 77;
            this.levelIncreaseLabel.Text = "Level increase";
            // 
            // autoStopRadioButton
            // 
            this.autoStopRadioButton.Appearance = System.Windows.Forms.Appearance.Normal;
            this.autoStopRadioButton.AutoSize = true;
            this.autoStopRadioButton.Checked = true;
            this.autoStopRadioButton.ForeColor = System.Drawing.Color.White;
            this.autoStopRadioButton.Image = null;
            this.autoStopRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.autoStopRadioButton.Location = new System.Drawing.Point(12, 105);
            this.autoStopRadioButton.Name = "autoStopRadioButton";
            this.autoStopRadioButton.Size = new System.Drawing.Size(75, 20);
            this.autoStopRadioButton.TabIndex = 61;
            this.autoStopRadioButton.TabStop = true;
            this.autoStopRadioButton.Text = "Auto stop";
            this.autoStopRadioButton.UseVisualStyleBackColor = true;
            this.autoStopRadioButton.CheckedChanged += new System.EventHandler(this.autoStopRadioButton_CheckedChanged);
            // 
            // FixedNumberOfReflexesRadioButton
            // 
            this.FixedNumberOfReflexesRadioButton.Appearance = System.Windows.Forms.Appearance.Normal;
            this.FixedNumberOfReflexesRadioButton.AutoSize = true;
            this.FixedNumberOfReflexesRadioButton.ForeColor = System.Drawing.Color.White;
            this.FixedNumberOfReflexesRadioButton.Image = null;
            this.FixedNumberOfReflexesRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FixedNumberOfReflexesRadioButton.Location = new System.Drawing.Point(12, 85);
            this.FixedNumberOfReflexesRadioButton.Name = "FixedNumberOfReflexesRadioButton";
            this.FixedNumberOfReflexesRadioButton.Size = new System.Drawing.Size(151, 20);
            this.FixedNumberOfReflexesRadioButton.TabIndex = 62;
            this.FixedNumberOfReflexesRadioButton.Text = "Fixed number of reflexes";
            this.FixedNumberOfReflexesRadioButton.UseVisualStyleBackColor = true;
            this.FixedNumberOfReflexesRadioButton.CheckedChanged += new System.EventHandler(this.FixedNumberOfReflexesRadioButton_CheckedChanged_1);
            // 
            // fixedIntensitiesRadiioButton
            // 
            this.fixedIntensitiesRadiioButton.Appearance = System.Windows.Forms.Appearance.Normal;
            this.fixedIntensitiesRadiioButton.AutoSize = true;
            this.fixedIntensitiesRadiioButton.ForeColor = System.Drawing.Color.White;
            this.fixedIntensitiesRadiioButton.Image = null;
            this.fixedIntensitiesRadiioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.fixedIntensitiesRadiioButton.Location = new System.Drawing.Point(24, 137);
            this.fixedIntensitiesRadiioButton.Name = "fixedIntensitiesRadiioButton";
            this.fixedIntensitiesRadiioButton.Size = new System.Drawing.Size(107, 20);
            this.fixedIntensitiesRadiioButton.TabIndex = 92;
            this.fixedIntensitiesRadiioButton.Text = "Fixed intensities";
            this.fixedIntensitiesRadiioButton.UseVisualStyleBackColor = false;
            this.fixedIntensitiesRadiioButton.CheckedChanged += new System.EventHandler(this.fixedIntensitiesRadiioButton_CheckedChanged);
            // 
            // reflexGrowthRadioButton
            // 
            this.reflexGrowthRadioButton.Appearance = System.Windows.Forms.Appearance.Normal;
            this.reflexGrowthRadioButton.AutoSize = true;
            this.reflexGrowthRadioButton.ForeColor = System.Drawing.Color.White;
            this.reflexGrowthRadioButton.Image = null;
            this.reflexGrowthRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.reflexGrowthRadioButton.Location = new System.Drawing.Point(189, 137);
            this.reflexGrowthRadioButton.Name = "reflexGrowthRadioButton";
            this.reflexGrowthRadioButton.Size = new System.Drawing.Size(96, 20);
            this.reflexGrowthRadioButton.TabIndex = 91;
            this.reflexGrowthRadioButton.Text = "Reflex growth";
            this.reflexGrowthRadioButton.UseVisualStyleBackColor = false;
            this.reflexGrowthRadioButton.CheckedChanged += new System.EventHandler(this.reflexGrowthRadioButton_CheckedChanged);
            // 
            // labelPrintOnlyTwo
            // 
            this.labelPrintOnlyTwo.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelPrintOnlyTwo.BorderWidth = 1F;
            this.labelPrintOnlyTwo.Location = new System.Drawing.Point(38, 85);
            this.labelPrintOnlyTwo.Name = "labelPrintOnlyTwo";
            this.labelPrintOnlyTwo.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPrintOnlyTwo.Size = new System.Drawing.Size(212, 54);
            this.labelPrintOnlyTwo.SubIndicatorItem01 = true;
            this.labelPrintOnlyTwo.SubText = "";
            this.labelPrintOnlyTwo.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelPrintOnlyTwo.TabIndex = 97;
            this.labelPrintOnlyTwo.Text = "Thermal printer: For each frequency,  print only reflexes for the two loudest  in" +
    "tensities";
            // 
            // WideBandReflexSetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Maroon;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "WideBandReflexSetupControl";
            this.Size = new System.Drawing.Size(590, 915);
            this.menuGroupBox1.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.gbScale.ResumeLayout(false);
            this.groupBoxPressureSettings.ResumeLayout(false);
            this.groupBoxPressureSettings.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.generalParametersGroupBox.ResumeLayout(false);
            this.generalParametersGroupBox.PerformLayout();
            this.reflexGrowthParametersGroupBox.ResumeLayout(false);
            this.reflexGrowthParametersGroupBox.PerformLayout();
            this.confirmationPanel.ResumeLayout(false);
            this.confirmationPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
