namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    partial class ReflexLatencySetupControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ZALNERO.Common.UI.CheckBox noPressureCompensationCheckBox;
        private ZALNERO.Common.UI.Label LnameOfSelectedTestabel;
        private ZALNERO.Common.UI.TextBox nameOfSelectedTestTextBox;
        private SubReflexesControl subReflexesControl;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.GroupBox groupBox3;
        private ZALNERO.Common.UI.GroupBox groupBox4;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox1;
        private ZALNERO.Common.UI.GroupBox groupBox7;
        private ZALNERO.Common.UI.CheckBox AGCcheckBox;
        private ZALNERO.Common.UI.GroupBox DisplayMode;
        private ZALNERO.Common.UI.RadioButton Display_0_25_RB;
        private ZALNERO.Common.UI.RadioButton Display_0_15_RB;
        private ZALNERO.Common.UI.GroupBox groupBox6;
        private ZALNERO.Common.UI.RadioButton DisplayNegativeRadioButton;
        private ZALNERO.Common.UI.RadioButton DisplayPositiveRB;
        private ZALNERO.Common.UI.ComboBox showWarningComboBox;
        private ZALNERO.Common.UI.Label showWarningLabel;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.Label label2;
        private ZALNERO.Common.UI.RadioButton radioButtonAutomatict;
        private ZALNERO.Common.UI.RadioButton radioButtonManual;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexLatencySetupControl));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.menuGroupBox1 = new ZALNERO.Common.UI.MenuGroupBox();
            this.groupBox7 = new ZALNERO.Common.UI.GroupBox();
            this.AGCcheckBox = new ZALNERO.Common.UI.CheckBox();
            this.DisplayMode = new ZALNERO.Common.UI.GroupBox();
            this.Display_0_25_RB = new ZALNERO.Common.UI.RadioButton();
            this.Display_0_15_RB = new ZALNERO.Common.UI.RadioButton();
            this.groupBox6 = new ZALNERO.Common.UI.GroupBox();
            this.DisplayNegativeRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.DisplayPositiveRB = new ZALNERO.Common.UI.RadioButton();
            this.LnameOfSelectedTestabel = new ZALNERO.Common.UI.Label();
            this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
            this.groupBox3 = new ZALNERO.Common.UI.GroupBox();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.radioButtonAutomatict = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonManual = new ZALNERO.Common.UI.RadioButton();
            this.showWarningComboBox = new ZALNERO.Common.UI.ComboBox();
            this.showWarningLabel = new ZALNERO.Common.UI.Label();
            this.noPressureCompensationCheckBox = new ZALNERO.Common.UI.CheckBox();
            this.groupBox4 = new ZALNERO.Common.UI.GroupBox();
            this.subReflexesControl = new SubReflexesControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.menuGroupBox1.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.DisplayMode.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.menuGroupBox1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.LnameOfSelectedTestabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox4, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // menuGroupBox1
            // 
            resources.ApplyResources(this.menuGroupBox1, "menuGroupBox1");
            this.menuGroupBox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox1.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBox1.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.Normal;
            this.menuGroupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox1.Controls.Add(this.groupBox7);
            this.menuGroupBox1.Controls.Add(this.DisplayMode);
            this.menuGroupBox1.Controls.Add(this.groupBox6);
            this.menuGroupBox1.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox1.HideControlsInCaption = false;
            this.menuGroupBox1.Name = "menuGroupBox1";
            this.menuGroupBox1.RoundedCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // groupBox7
            // 
            this.groupBox7.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox7.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox7.Controls.Add(this.AGCcheckBox);
            this.groupBox7.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.MakeRoomForImage = false;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Flat;
            this.groupBox7.TabStop = false;
            // 
            // AGCcheckBox
            // 
            resources.ApplyResources(this.AGCcheckBox, "AGCcheckBox");
            this.AGCcheckBox.ForeColor = System.Drawing.Color.White;
            this.AGCcheckBox.Name = "AGCcheckBox";
            this.AGCcheckBox.UseVisualStyleBackColor = true;
            this.AGCcheckBox.Click += new System.EventHandler(this.PropertyChanged);
            // 
            // DisplayMode
            // 
            this.DisplayMode.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.DisplayMode.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.DisplayMode.Controls.Add(this.Display_0_25_RB);
            this.DisplayMode.Controls.Add(this.Display_0_15_RB);
            this.DisplayMode.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            resources.ApplyResources(this.DisplayMode, "DisplayMode");
            this.DisplayMode.MakeRoomForImage = false;
            this.DisplayMode.Name = "DisplayMode";
            this.DisplayMode.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Flat;
            this.DisplayMode.TabStop = false;
            // 
            // Display_0_25_RB
            // 
            resources.ApplyResources(this.Display_0_25_RB, "Display_0_25_RB");
            this.Display_0_25_RB.ForeColor = System.Drawing.Color.White;
            this.Display_0_25_RB.Name = "Display_0_25_RB";
            this.Display_0_25_RB.TabStop = true;
            this.Display_0_25_RB.UseVisualStyleBackColor = true;
            this.Display_0_25_RB.Click += new System.EventHandler(this.PropertyChanged);
            // 
            // Display_0_15_RB
            // 
            resources.ApplyResources(this.Display_0_15_RB, "Display_0_15_RB");
            this.Display_0_15_RB.ForeColor = System.Drawing.Color.White;
            this.Display_0_15_RB.Name = "Display_0_15_RB";
            this.Display_0_15_RB.TabStop = true;
            this.Display_0_15_RB.UseVisualStyleBackColor = true;
            this.Display_0_15_RB.Click += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox6.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox6.Controls.Add(this.DisplayNegativeRadioButton);
            this.groupBox6.Controls.Add(this.DisplayPositiveRB);
            this.groupBox6.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.MakeRoomForImage = false;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Flat;
            this.groupBox6.TabStop = false;
            // 
            // DisplayNegativeRadioButton
            // 
            resources.ApplyResources(this.DisplayNegativeRadioButton, "DisplayNegativeRadioButton");
            this.DisplayNegativeRadioButton.ForeColor = System.Drawing.Color.White;
            this.DisplayNegativeRadioButton.Name = "DisplayNegativeRadioButton";
            this.DisplayNegativeRadioButton.TabStop = true;
            this.DisplayNegativeRadioButton.UseVisualStyleBackColor = true;
            this.DisplayNegativeRadioButton.Click += new System.EventHandler(this.PropertyChanged);
            // 
            // DisplayPositiveRB
            // 
            resources.ApplyResources(this.DisplayPositiveRB, "DisplayPositiveRB");
            this.DisplayPositiveRB.ForeColor = System.Drawing.Color.White;
            this.DisplayPositiveRB.Name = "DisplayPositiveRB";
            this.DisplayPositiveRB.TabStop = true;
            this.DisplayPositiveRB.UseVisualStyleBackColor = true;
            this.DisplayPositiveRB.Click += new System.EventHandler(this.PropertyChanged);
            // 
            // LnameOfSelectedTestabel
            // 
            resources.ApplyResources(this.LnameOfSelectedTestabel, "LnameOfSelectedTestabel");
            this.LnameOfSelectedTestabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.LnameOfSelectedTestabel.BorderWidth = 1F;
            this.LnameOfSelectedTestabel.Name = "LnameOfSelectedTestabel";
            this.LnameOfSelectedTestabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LnameOfSelectedTestabel.SubIndicatorItem01 = true;
            this.LnameOfSelectedTestabel.SubText = "";
            this.LnameOfSelectedTestabel.SubTextColor = System.Drawing.Color.DarkGray;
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
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Controls.Add(this.showWarningComboBox);
            this.groupBox3.Controls.Add(this.showWarningLabel);
            this.groupBox3.Controls.Add(this.noPressureCompensationCheckBox);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.radioButtonAutomatict);
            this.panel1.Controls.Add(this.radioButtonManual);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // radioButtonAutomatict
            // 
            resources.ApplyResources(this.radioButtonAutomatict, "radioButtonAutomatict");
            this.radioButtonAutomatict.ForeColor = System.Drawing.Color.White;
            this.radioButtonAutomatict.Name = "radioButtonAutomatict";
            this.radioButtonAutomatict.TabStop = true;
            this.radioButtonAutomatict.UseVisualStyleBackColor = true;
            this.radioButtonAutomatict.Click += new System.EventHandler(this.PropertyChanged);
            // 
            // radioButtonManual
            // 
            resources.ApplyResources(this.radioButtonManual, "radioButtonManual");
            this.radioButtonManual.ForeColor = System.Drawing.Color.White;
            this.radioButtonManual.Name = "radioButtonManual";
            this.radioButtonManual.TabStop = true;
            this.radioButtonManual.UseVisualStyleBackColor = true;
            this.radioButtonManual.Click += new System.EventHandler(this.PropertyChanged);
            // 
            // showWarningComboBox
            // 
            this.showWarningComboBox.BackColor = System.Drawing.Color.Transparent;
            this.showWarningComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.showWarningComboBox, "showWarningComboBox");
            this.showWarningComboBox.FormattingEnabled = true;
            this.showWarningComboBox.Name = "showWarningComboBox";
            this.showWarningComboBox.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // showWarningLabel
            // 
            resources.ApplyResources(this.showWarningLabel, "showWarningLabel");
            this.showWarningLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.showWarningLabel.BorderWidth = 1F;
            this.showWarningLabel.Name = "showWarningLabel";
            this.showWarningLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.showWarningLabel.SubIndicatorItem01 = true;
            this.showWarningLabel.SubText = "";
            this.showWarningLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // noPressureCompensationCheckBox
            // 
            resources.ApplyResources(this.noPressureCompensationCheckBox, "noPressureCompensationCheckBox");
            this.noPressureCompensationCheckBox.ForeColor = System.Drawing.Color.White;
            this.noPressureCompensationCheckBox.Name = "noPressureCompensationCheckBox";
            this.noPressureCompensationCheckBox.UseVisualStyleBackColor = false;
            this.noPressureCompensationCheckBox.Click += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox4.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox4.Controls.Add(this.subReflexesControl);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.MakeRoomForImage = false;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // subReflexesControl
            // 
            this.subReflexesControl.BackColor = System.Drawing.Color.Transparent;
            this.subReflexesControl.CanMeasureIpsi = false;
            resources.ApplyResources(this.subReflexesControl, "subReflexesControl");
            this.subReflexesControl.IncreaseLevel = 5;
            this.subReflexesControl.Name = "subReflexesControl";
            this.subReflexesControl.StartStopLevelVisible = true;
            this.subReflexesControl.Testtype = ZALNERO.Titan.Suite.Impedance.Enums.TestType.ReflexLatency;
            this.subReflexesControl.SettingsChanged += new SubReflexesControl.SettingsChangedHandler(this.PropertyChanged);
            // 
            // ReflexLatencySetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ReflexLatencySetupControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.menuGroupBox1.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.DisplayMode.ResumeLayout(false);
            this.DisplayMode.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
