namespace ZALNERO.Titan.CalibrationTitan.General
{
    public partial class ClickMonitorCalibration
    {
        System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClickMonitorCalibration));
            instructionsControl = new ZALNERO.Common.UI.CalibrationUi.InstructionsControl();
            adjustControlDamping = new ZALNERO.Common.UI.CalibrationUi.AdjustControl();
            comboBoxSignal = new ZALNERO.Common.UI.ComboBox();
            label2 = new ZALNERO.Common.UI.Label();
            labelCalibrationLevel = new ZALNERO.Common.UI.Label();
            buttonCalculateGain = new ZALNERO.Common.UI.Button();
            meterControlMicLevel = new ZALNERO.Common.UI.CalibrationUi.MeterControl();
            labelStoredMic = new ZALNERO.Common.UI.Label();
            warningLabel = new ZALNERO.Common.UI.Label();
            pictureBoxIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxIcon)).BeginInit();
            SuspendLayout();
            // 
            // instructionsControl
            // 
            resources.ApplyResources(instructionsControl, "instructionsControl");
            instructionsControl.BackColor = System.Drawing.Color.Transparent;
            instructionsControl.Name = "instructionsControl";
            instructionsControl.TabStop = false;
            // 
            // adjustControlDamping
            // 
            resources.ApplyResources(adjustControlDamping, "adjustControlDamping");
            adjustControlDamping.BackColor = System.Drawing.Color.Transparent;
            adjustControlDamping.LargeStep = 1D;
            adjustControlDamping.Maximum = 30D;
            adjustControlDamping.Minimum = 0D;
            adjustControlDamping.Name = "adjustControlDamping";
            adjustControlDamping.StepSize = 0.1D;
            adjustControlDamping.Value = 0D;
            adjustControlDamping.ValueChanged += adjustControlDamping_ValueChanged;
            // 
            // comboBoxSignal
            // 
            resources.ApplyResources(comboBoxSignal, "comboBoxSignal");
            comboBoxSignal.BackColor = System.Drawing.SystemColors.Control;
            comboBoxSignal.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            comboBoxSignal.FormattingEnabled = true;
            comboBoxSignal.Name = "comboBoxSignal";
            comboBoxSignal.SelectedIndexChanged += comboBoxSignal_SelectedIndexChanged;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            label2.BorderWidth = 1F;
            label2.Name = "label2";
            label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label2.SubIndicatorItem01 = true;
            label2.SubText = "";
            label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelCalibrationLevel
            // 
            resources.ApplyResources(labelCalibrationLevel, "labelCalibrationLevel");
            labelCalibrationLevel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            labelCalibrationLevel.BorderWidth = 1F;
            labelCalibrationLevel.Name = "labelCalibrationLevel";
            labelCalibrationLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            labelCalibrationLevel.SubIndicatorItem01 = true;
            labelCalibrationLevel.SubText = "";
            labelCalibrationLevel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // buttonCalculateGain
            // 
            resources.ApplyResources(buttonCalculateGain, "buttonCalculateGain");
            buttonCalculateGain.ImageTransparentColor = System.Drawing.Color.Empty;
            buttonCalculateGain.Name = "buttonCalculateGain";
            buttonCalculateGain.Click += buttonCalculateGain_Click;
            // 
            // meterControlMicLevel
            // 
            resources.ApplyResources(meterControlMicLevel, "meterControlMicLevel");
            meterControlMicLevel.BackColor = System.Drawing.Color.Transparent;
            meterControlMicLevel.Maximum = 5D;
            meterControlMicLevel.Minimum = -5D;
            meterControlMicLevel.Name = "meterControlMicLevel";
            meterControlMicLevel.Resolution = 1E-05D;
            meterControlMicLevel.Value = 0D;
            // 
            // labelStoredMic
            // 
            resources.ApplyResources(labelStoredMic, "labelStoredMic");
            labelStoredMic.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            labelStoredMic.BorderWidth = 1F;
            labelStoredMic.Name = "labelStoredMic";
            labelStoredMic.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            labelStoredMic.SubIndicatorItem01 = true;
            labelStoredMic.SubText = "";
            labelStoredMic.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // warningLabel
            // 
            resources.ApplyResources(warningLabel, "warningLabel");
            warningLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            warningLabel.BorderWidth = 1F;
            warningLabel.Name = "warningLabel";
            warningLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            warningLabel.SubIndicatorItem01 = true;
            warningLabel.SubText = "";
            warningLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // pictureBoxIcon
            // 
            resources.ApplyResources(pictureBoxIcon, "pictureBoxIcon");
            pictureBoxIcon.Name = "pictureBoxIcon";
            pictureBoxIcon.TabStop = false;
            // 
            // ClickMonitorCalibration
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Teal;
            Controls.Add(pictureBoxIcon);
            Controls.Add(warningLabel);
            Controls.Add(labelStoredMic);
            Controls.Add(buttonCalculateGain);
            Controls.Add(meterControlMicLevel);
            Controls.Add(labelCalibrationLevel);
            Controls.Add(instructionsControl);
            Controls.Add(adjustControlDamping);
            Controls.Add(label2);
            Controls.Add(comboBoxSignal);
            Name = "ClickMonitorCalibration";
            ((System.ComponentModel.ISupportInitialize)(pictureBoxIcon)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private ZALNERO.Common.UI.CalibrationUi.InstructionsControl instructionsControl;
        private ZALNERO.Common.UI.CalibrationUi.AdjustControl adjustControlDamping;
        private ZALNERO.Common.UI.ComboBox comboBoxSignal;
        private ZALNERO.Common.UI.Label label2;
        private ZALNERO.Common.UI.Label labelCalibrationLevel;
        private ZALNERO.Common.UI.Button buttonCalculateGain;
        private ZALNERO.Common.UI.CalibrationUi.MeterControl meterControlMicLevel;
        private ZALNERO.Common.UI.Label labelStoredMic;
        private ZALNERO.Common.UI.Label warningLabel;
        private System.Windows.Forms.PictureBox pictureBoxIcon;
    }
}
