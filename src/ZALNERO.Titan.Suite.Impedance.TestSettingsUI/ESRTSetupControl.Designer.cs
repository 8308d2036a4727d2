namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    partial class ESRTSetupControl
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ESRTSetupControl));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.nameOfSelectedTestLabel = new ZALNERO.Common.UI.Label();
            this.textBoxName = new ZALNERO.Common.UI.TextBox();
            this.groupBoxParameters = new ZALNERO.Common.UI.GroupBox();
            this.groupBoxThresholdIndicationParameters = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxAmbientPressure = new ZALNERO.Common.UI.CheckBox();
            this.groupBoxProbeToneFrequency = new ZALNERO.Common.UI.GroupBox();
            this.comboBoxProbetone = new ZALNERO.Common.UI.ComboBox();
            this.groupBox7 = new ZALNERO.Common.UI.GroupBox();
            this.labelSmoothingIndex = new ZALNERO.Common.UI.Label();
            this.scrollbarSmoothingIndex = new ZALNERO.Common.UI.SetupScrollBar();
            this.groupBoxDisplay = new ZALNERO.Common.UI.GroupBox();
            this.groupBoxThresholdIndicationDisplay = new ZALNERO.Common.UI.GroupBox();
            this.comboBoxThreshold = new ZALNERO.Common.UI.ComboBox();
            this.groupBoxDisplayReflexesAs = new ZALNERO.Common.UI.GroupBox();
            this.radioNegative = new ZALNERO.Common.UI.RadioButton();
            this.radioPositive = new ZALNERO.Common.UI.RadioButton();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxParameters.SuspendLayout();
            this.groupBoxThresholdIndicationParameters.SuspendLayout();
            this.groupBoxProbeToneFrequency.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBoxDisplay.SuspendLayout();
            this.groupBoxThresholdIndicationDisplay.SuspendLayout();
            this.groupBoxDisplayReflexesAs.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxParameters, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxDisplay, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.nameOfSelectedTestLabel.SubIndicatorItem01 = true;
            this.nameOfSelectedTestLabel.SubText = "08-07-2015";
            this.nameOfSelectedTestLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxName
            // 
            this.textBoxName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // groupBoxParameters
            // 
            this.groupBoxParameters.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxParameters.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxParameters.Controls.Add(this.groupBoxThresholdIndicationParameters);
            this.groupBoxParameters.Controls.Add(this.groupBoxProbeToneFrequency);
            this.groupBoxParameters.Controls.Add(this.groupBox7);
            resources.ApplyResources(this.groupBoxParameters, "groupBoxParameters");
            this.groupBoxParameters.MakeRoomForImage = false;
            this.groupBoxParameters.Name = "groupBoxParameters";
            this.groupBoxParameters.TabStop = false;
            // 
            // groupBoxThresholdIndicationParameters
            // 
            this.groupBoxThresholdIndicationParameters.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxThresholdIndicationParameters.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxThresholdIndicationParameters.Controls.Add(this.label1);
            this.groupBoxThresholdIndicationParameters.Controls.Add(this.checkBoxAmbientPressure);
            resources.ApplyResources(this.groupBoxThresholdIndicationParameters, "groupBoxThresholdIndicationParameters");
            this.groupBoxThresholdIndicationParameters.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.groupBoxThresholdIndicationParameters.MakeRoomForImage = false;
            this.groupBoxThresholdIndicationParameters.Name = "groupBoxThresholdIndicationParameters";
            this.groupBoxThresholdIndicationParameters.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.SubGroup;
            this.groupBoxThresholdIndicationParameters.TabStop = false;
            // 
            // checkBoxAmbientPressure
            // 
            resources.ApplyResources(this.checkBoxAmbientPressure, "checkBoxAmbientPressure");
            this.checkBoxAmbientPressure.ForeColor = System.Drawing.Color.White;
            this.checkBoxAmbientPressure.Name = "checkBoxAmbientPressure";
            this.checkBoxAmbientPressure.UseVisualStyleBackColor = true;
            this.checkBoxAmbientPressure.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBoxProbeToneFrequency
            // 
            this.groupBoxProbeToneFrequency.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxProbeToneFrequency.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxProbeToneFrequency.Controls.Add(this.comboBoxProbetone);
            resources.ApplyResources(this.groupBoxProbeToneFrequency, "groupBoxProbeToneFrequency");
            this.groupBoxProbeToneFrequency.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.groupBoxProbeToneFrequency.MakeRoomForImage = false;
            this.groupBoxProbeToneFrequency.Name = "groupBoxProbeToneFrequency";
            this.groupBoxProbeToneFrequency.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.SubGroup;
            this.groupBoxProbeToneFrequency.TabStop = false;
            // 
            // comboBoxProbetone
            // 
            this.comboBoxProbetone.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxProbetone.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxProbetone, "comboBoxProbetone");
            this.comboBoxProbetone.Items.AddRange(new object[] {
            resources.GetString("comboBoxProbetone.Items"),
            resources.GetString("comboBoxProbetone.Items1"),
            resources.GetString("comboBoxProbetone.Items2"),
            resources.GetString("comboBoxProbetone.Items3")});
            this.comboBoxProbetone.Name = "comboBoxProbetone";
            this.comboBoxProbetone.SelectedIndexChanged += new System.EventHandler(this.comboBoxProbetone_SelectedIndexChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox7.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox7.Controls.Add(this.labelSmoothingIndex);
            this.groupBox7.Controls.Add(this.scrollbarSmoothingIndex);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.groupBox7.MakeRoomForImage = false;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.SubGroup;
            this.groupBox7.TabStop = false;
            // 
            // labelSmoothingIndex
            // 
            resources.ApplyResources(this.labelSmoothingIndex, "labelSmoothingIndex");
            this.labelSmoothingIndex.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSmoothingIndex.BorderWidth = 1F;
            this.labelSmoothingIndex.Name = "labelSmoothingIndex";
            this.labelSmoothingIndex.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSmoothingIndex.SubIndicatorItem01 = true;
            this.labelSmoothingIndex.SubText = "08-07-2015";
            this.labelSmoothingIndex.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // scrollbarSmoothingIndex
            // 
            this.scrollbarSmoothingIndex.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.scrollbarSmoothingIndex, "scrollbarSmoothingIndex");
            this.scrollbarSmoothingIndex.ForeColor = System.Drawing.Color.White;
            this.scrollbarSmoothingIndex.LargeChange = 1;
            this.scrollbarSmoothingIndex.Maximum = 4;
            this.scrollbarSmoothingIndex.Name = "scrollbarSmoothingIndex";
            this.scrollbarSmoothingIndex.TabStop = true;
            this.scrollbarSmoothingIndex.Value = 2;
            this.scrollbarSmoothingIndex.ValueChanged += new System.EventHandler(this.scrollbarSmoothingIndex_ValueChanged);
            // 
            // groupBoxDisplay
            // 
            this.groupBoxDisplay.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxDisplay.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxDisplay.Controls.Add(this.groupBoxThresholdIndicationDisplay);
            this.groupBoxDisplay.Controls.Add(this.groupBoxDisplayReflexesAs);
            resources.ApplyResources(this.groupBoxDisplay, "groupBoxDisplay");
            this.groupBoxDisplay.ForeColor = System.Drawing.Color.White;
            this.groupBoxDisplay.MakeRoomForImage = false;
            this.groupBoxDisplay.Name = "groupBoxDisplay";
            this.groupBoxDisplay.TabStop = false;
            // 
            // groupBoxThresholdIndicationDisplay
            // 
            this.groupBoxThresholdIndicationDisplay.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxThresholdIndicationDisplay.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxThresholdIndicationDisplay.Controls.Add(this.comboBoxThreshold);
            resources.ApplyResources(this.groupBoxThresholdIndicationDisplay, "groupBoxThresholdIndicationDisplay");
            this.groupBoxThresholdIndicationDisplay.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.groupBoxThresholdIndicationDisplay.MakeRoomForImage = false;
            this.groupBoxThresholdIndicationDisplay.Name = "groupBoxThresholdIndicationDisplay";
            this.groupBoxThresholdIndicationDisplay.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.SubGroup;
            this.groupBoxThresholdIndicationDisplay.TabStop = false;
            // 
            // comboBoxThreshold
            // 
            this.comboBoxThreshold.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxThreshold.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxThreshold, "comboBoxThreshold");
            this.comboBoxThreshold.FormattingEnabled = true;
            this.comboBoxThreshold.Name = "comboBoxThreshold";
            this.comboBoxThreshold.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBoxDisplayReflexesAs
            // 
            this.groupBoxDisplayReflexesAs.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxDisplayReflexesAs.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxDisplayReflexesAs.Controls.Add(this.radioNegative);
            this.groupBoxDisplayReflexesAs.Controls.Add(this.radioPositive);
            resources.ApplyResources(this.groupBoxDisplayReflexesAs, "groupBoxDisplayReflexesAs");
            this.groupBoxDisplayReflexesAs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.groupBoxDisplayReflexesAs.MakeRoomForImage = false;
            this.groupBoxDisplayReflexesAs.Name = "groupBoxDisplayReflexesAs";
            this.groupBoxDisplayReflexesAs.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.SubGroup;
            this.groupBoxDisplayReflexesAs.TabStop = false;
            // 
            // radioNegative
            // 
            resources.ApplyResources(this.radioNegative, "radioNegative");
            this.radioNegative.ForeColor = System.Drawing.Color.White;
            this.radioNegative.Name = "radioNegative";
            this.radioNegative.TabStop = true;
            this.radioNegative.UseVisualStyleBackColor = true;
            // 
            // radioPositive
            // 
            resources.ApplyResources(this.radioPositive, "radioPositive");
            this.radioPositive.ForeColor = System.Drawing.Color.White;
            this.radioPositive.Name = "radioPositive";
            this.radioPositive.TabStop = true;
            this.radioPositive.UseVisualStyleBackColor = true;
            this.radioPositive.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // label1
            // 
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // ESRTSetupControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ESRTSetupControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBoxParameters.ResumeLayout(false);
            this.groupBoxThresholdIndicationParameters.ResumeLayout(false);
            this.groupBoxThresholdIndicationParameters.PerformLayout();
            this.groupBoxProbeToneFrequency.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBoxDisplay.ResumeLayout(false);
            this.groupBoxThresholdIndicationDisplay.ResumeLayout(false);
            this.groupBoxDisplayReflexesAs.ResumeLayout(false);
            this.groupBoxDisplayReflexesAs.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.GroupBox groupBoxDisplay;
        private ZALNERO.Common.UI.GroupBox groupBox7;
        private ZALNERO.Common.UI.GroupBox groupBoxDisplayReflexesAs;
        private ZALNERO.Common.UI.RadioButton radioNegative;
        private ZALNERO.Common.UI.RadioButton radioPositive;
        private ZALNERO.Common.UI.Label nameOfSelectedTestLabel;
        private ZALNERO.Common.UI.TextBox textBoxName;
        private ZALNERO.Common.UI.GroupBox groupBoxParameters;
        private ZALNERO.Common.UI.ComboBox comboBoxThreshold;
        private ZALNERO.Common.UI.CheckBox checkBoxAmbientPressure;
        private ZALNERO.Common.UI.SetupScrollBar scrollbarSmoothingIndex;
        private ZALNERO.Common.UI.ComboBox comboBoxProbetone;
        private ZALNERO.Common.UI.Label labelSmoothingIndex;
        private ZALNERO.Common.UI.GroupBox groupBoxThresholdIndicationParameters;
        private ZALNERO.Common.UI.GroupBox groupBoxProbeToneFrequency;
        private ZALNERO.Common.UI.GroupBox groupBoxThresholdIndicationDisplay;
        private ZALNERO.Common.UI.Label label1;
    }
}
