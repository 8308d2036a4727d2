namespace ZALNERO.DPOAE.DPSettingsUI
{
    partial class AdvancedFeaturesControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedFeaturesControl));
            this.sliderRatio = new ZALNERO.Common.UI.Slider();
            this.labelRatio = new ZALNERO.Common.UI.Label();
            this.labelRatioValue = new ZALNERO.Common.UI.Label();
            this.labelRelation = new ZALNERO.Common.UI.Label();
            this.labelRelationValue = new ZALNERO.Common.UI.Label();
            this.sliderRelation = new ZALNERO.Common.UI.Slider();
            this.labelTolerance = new ZALNERO.Common.UI.Label();
            this.numericUpDownTolerance = new System.Windows.Forms.NumericUpDown();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.checkBoxAmbientPressure = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxMicrophoneCompensation = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxForcedStart = new ZALNERO.Common.UI.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTolerance)).BeginInit();
            this.SuspendLayout();
            // 
            // sliderRatio
            // 
            this.sliderRatio.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderRatio, "sliderRatio");
            this.sliderRatio.ForeColor = System.Drawing.Color.White;
            this.sliderRatio.Maximum = 136;
            this.sliderRatio.Minimum = 110;
            this.sliderRatio.Name = "sliderRatio";
            this.sliderRatio.TabStop = true;
            this.sliderRatio.Value = 122;
            this.sliderRatio.ValueChanged += new System.EventHandler(this.sliderRatio_ValueChanged);
            // 
            // labelRatio
            // 
            this.labelRatio.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRatio.BorderWidth = 1F;
            resources.ApplyResources(this.labelRatio, "labelRatio");
            this.labelRatio.Name = "labelRatio";
            this.labelRatio.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRatio.SubIndicatorItem01 = true;
            this.labelRatio.SubText = "";
            this.labelRatio.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelRatioValue
            // 
            resources.ApplyResources(this.labelRatioValue, "labelRatioValue");
            this.labelRatioValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRatioValue.BorderWidth = 1F;
            this.labelRatioValue.Name = "labelRatioValue";
            this.labelRatioValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRatioValue.SubIndicatorItem01 = true;
            this.labelRatioValue.SubText = "";
            this.labelRatioValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelRelation
            // 
            this.labelRelation.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRelation.BorderWidth = 1F;
            resources.ApplyResources(this.labelRelation, "labelRelation");
            this.labelRelation.Name = "labelRelation";
            this.labelRelation.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRelation.SubIndicatorItem01 = true;
            this.labelRelation.SubText = "";
            this.labelRelation.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelRelationValue
            // 
            resources.ApplyResources(this.labelRelationValue, "labelRelationValue");
            this.labelRelationValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRelationValue.BorderWidth = 1F;
            this.labelRelationValue.Name = "labelRelationValue";
            this.labelRelationValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRelationValue.SubIndicatorItem01 = true;
            this.labelRelationValue.SubText = "";
            this.labelRelationValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // sliderRelation
            // 
            this.sliderRelation.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderRelation, "sliderRelation");
            this.sliderRelation.ForeColor = System.Drawing.Color.White;
            this.sliderRelation.Maximum = 20;
            this.sliderRelation.Name = "sliderRelation";
            this.sliderRelation.TabStop = true;
            this.sliderRelation.Value = 10;
            this.sliderRelation.ValueChanged += new System.EventHandler(this.sliderRelation_ValueChanged);
            // 
            // labelTolerance
            // 
            this.labelTolerance.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTolerance.BorderWidth = 1F;
            resources.ApplyResources(this.labelTolerance, "labelTolerance");
            this.labelTolerance.Name = "labelTolerance";
            this.labelTolerance.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTolerance.SubIndicatorItem01 = true;
            this.labelTolerance.SubText = "";
            this.labelTolerance.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // numericUpDownTolerance
            // 
            resources.ApplyResources(this.numericUpDownTolerance, "numericUpDownTolerance");
            this.numericUpDownTolerance.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDownTolerance.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownTolerance.Name = "numericUpDownTolerance";
            this.numericUpDownTolerance.ReadOnly = true;
            this.toolTip1.SetToolTip(this.numericUpDownTolerance, resources.GetString("numericUpDownTolerance.ToolTip"));
            this.numericUpDownTolerance.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericUpDownTolerance.ValueChanged += new System.EventHandler(this.numericUpDownTolerance_ValueChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // checkBoxAmbientPressure
            // 
            resources.ApplyResources(this.checkBoxAmbientPressure, "checkBoxAmbientPressure");
            this.checkBoxAmbientPressure.Checked = true;
            this.checkBoxAmbientPressure.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAmbientPressure.ForeColor = System.Drawing.Color.White;
            this.checkBoxAmbientPressure.Name = "checkBoxAmbientPressure";
            this.checkBoxAmbientPressure.UseVisualStyleBackColor = false;
            this.checkBoxAmbientPressure.CheckedChanged += new System.EventHandler(this.checkBoxAmbientPressure_CheckedChanged);
            // 
            // checkBoxMicrophoneCompensation
            // 
            resources.ApplyResources(this.checkBoxMicrophoneCompensation, "checkBoxMicrophoneCompensation");
            this.checkBoxMicrophoneCompensation.Checked = true;
            this.checkBoxMicrophoneCompensation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMicrophoneCompensation.ForeColor = System.Drawing.Color.White;
            this.checkBoxMicrophoneCompensation.Name = "checkBoxMicrophoneCompensation";
            this.checkBoxMicrophoneCompensation.UseVisualStyleBackColor = false;
            this.checkBoxMicrophoneCompensation.CheckedChanged += new System.EventHandler(this.checkBoxMicrophoneCompensation_CheckedChanged);
            // 
            // checkBoxForcedStart
            // 
            resources.ApplyResources(this.checkBoxForcedStart, "checkBoxForcedStart");
            this.checkBoxForcedStart.ForeColor = System.Drawing.Color.White;
            this.checkBoxForcedStart.Name = "checkBoxForcedStart";
            this.checkBoxForcedStart.UseVisualStyleBackColor = false;
            this.checkBoxForcedStart.CheckedChanged += new System.EventHandler(this.checkBoxForcedStart_CheckedChanged);
            // 
            // AdvancedFeaturesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add(this.checkBoxMicrophoneCompensation);
            this.Controls.Add(this.checkBoxForcedStart);
            this.Controls.Add(this.checkBoxAmbientPressure);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericUpDownTolerance);
            this.Controls.Add(this.labelTolerance);
            this.Controls.Add(this.sliderRatio);
            this.Controls.Add(this.labelRatio);
            this.Controls.Add(this.labelRatioValue);
            this.Controls.Add(this.labelRelation);
            this.Controls.Add(this.labelRelationValue);
            this.Controls.Add(this.sliderRelation);
            this.DoubleBuffered = true;
            this.Name = "AdvancedFeaturesControl";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTolerance)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZALNERO.Common.UI.Slider sliderRatio;
        private ZALNERO.Common.UI.Label labelRatio;
        private ZALNERO.Common.UI.Label labelRatioValue;
        private ZALNERO.Common.UI.Label labelRelation;
        private ZALNERO.Common.UI.Label labelRelationValue;
        private ZALNERO.Common.UI.Slider sliderRelation;
        private ZALNERO.Common.UI.Label labelTolerance;
        private System.Windows.Forms.NumericUpDown numericUpDownTolerance;
        private ZALNERO.Common.UI.ToolTip toolTip1;
        private ZALNERO.Common.UI.Label label1;
        private ZALNERO.Common.UI.CheckBox checkBoxAmbientPressure;
        private ZALNERO.Common.UI.CheckBox checkBoxMicrophoneCompensation;
        private ZALNERO.Common.UI.CheckBox checkBoxForcedStart;
    }
}
