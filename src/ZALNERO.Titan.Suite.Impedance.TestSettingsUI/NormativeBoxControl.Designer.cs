namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    partial class NormativeBoxControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NormativeBoxControl));
            this.groupBoxNormativeBox = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxShowNormativeBox = new ZALNERO.Common.UI.CheckBox();
            this.setupScrollBarNormativeMaxVolume = new ZALNERO.Common.UI.SetupScrollBar();
            this.setupScrollBarNormativeMinVolume = new ZALNERO.Common.UI.SetupScrollBar();
            this.setupScrollBarNormativeMaxPressure = new ZALNERO.Common.UI.SetupScrollBar();
            this.setupScrollBarNormativeMinPressure = new ZALNERO.Common.UI.SetupScrollBar();
            this.labelNormativeMaxVolume = new ZALNERO.Common.UI.Label();
            this.labelNormativeMinVolume = new ZALNERO.Common.UI.Label();
            this.labelNormativeMaxPressure = new ZALNERO.Common.UI.Label();
            this.labelNormativeMinPressure = new ZALNERO.Common.UI.Label();
            this.groupBoxNormativeBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxNormativeBox
            // 
            this.groupBoxNormativeBox.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBoxNormativeBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxNormativeBox.Controls.Add(this.checkBoxShowNormativeBox);
            this.groupBoxNormativeBox.Controls.Add(this.setupScrollBarNormativeMaxVolume);
            this.groupBoxNormativeBox.Controls.Add(this.setupScrollBarNormativeMinVolume);
            this.groupBoxNormativeBox.Controls.Add(this.setupScrollBarNormativeMaxPressure);
            this.groupBoxNormativeBox.Controls.Add(this.setupScrollBarNormativeMinPressure);
            this.groupBoxNormativeBox.Controls.Add(this.labelNormativeMaxVolume);
            this.groupBoxNormativeBox.Controls.Add(this.labelNormativeMinVolume);
            this.groupBoxNormativeBox.Controls.Add(this.labelNormativeMaxPressure);
            this.groupBoxNormativeBox.Controls.Add(this.labelNormativeMinPressure);
            resources.ApplyResources(this.groupBoxNormativeBox, "groupBoxNormativeBox");
            this.groupBoxNormativeBox.MakeRoomForImage = false;
            this.groupBoxNormativeBox.Name = "groupBoxNormativeBox";
            this.groupBoxNormativeBox.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Header;
            this.groupBoxNormativeBox.TabStop = false;
            // 
            // checkBoxShowNormativeBox
            // 
            resources.ApplyResources(this.checkBoxShowNormativeBox, "checkBoxShowNormativeBox");
            this.checkBoxShowNormativeBox.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowNormativeBox.Name = "checkBoxShowNormativeBox";
            this.checkBoxShowNormativeBox.UseVisualStyleBackColor = true;
            this.checkBoxShowNormativeBox.CheckedChanged += new System.EventHandler(this.checkBoxShowNormativeBox_CheckedChanged);
            // 
            // setupScrollBarNormativeMaxVolume
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMaxVolume, "setupScrollBarNormativeMaxVolume");
            this.setupScrollBarNormativeMaxVolume.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMaxVolume.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMaxVolume.Maximum = 50;
            this.setupScrollBarNormativeMaxVolume.Name = "setupScrollBarNormativeMaxVolume";
            this.setupScrollBarNormativeMaxVolume.TabStop = true;
            this.setupScrollBarNormativeMaxVolume.Value = 25;
            this.setupScrollBarNormativeMaxVolume.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMaxVolume_ValueChanged);
            // 
            // setupScrollBarNormativeMinVolume
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMinVolume, "setupScrollBarNormativeMinVolume");
            this.setupScrollBarNormativeMinVolume.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMinVolume.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMinVolume.Maximum = 50;
            this.setupScrollBarNormativeMinVolume.Name = "setupScrollBarNormativeMinVolume";
            this.setupScrollBarNormativeMinVolume.TabStop = true;
            this.setupScrollBarNormativeMinVolume.Value = 5;
            this.setupScrollBarNormativeMinVolume.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMinVolume_ValueChanged);
            // 
            // setupScrollBarNormativeMaxPressure
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMaxPressure, "setupScrollBarNormativeMaxPressure");
            this.setupScrollBarNormativeMaxPressure.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMaxPressure.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMaxPressure.LargeChange = 25;
            this.setupScrollBarNormativeMaxPressure.Maximum = 300;
            this.setupScrollBarNormativeMaxPressure.Minimum = -600;
            this.setupScrollBarNormativeMaxPressure.Name = "setupScrollBarNormativeMaxPressure";
            this.setupScrollBarNormativeMaxPressure.SmallChange = 25;
            this.setupScrollBarNormativeMaxPressure.TabStop = true;
            this.setupScrollBarNormativeMaxPressure.Value = -400;
            this.setupScrollBarNormativeMaxPressure.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMaxPressure_ValueChanged);
            // 
            // setupScrollBarNormativeMinPressure
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMinPressure, "setupScrollBarNormativeMinPressure");
            this.setupScrollBarNormativeMinPressure.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMinPressure.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMinPressure.LargeChange = 25;
            this.setupScrollBarNormativeMinPressure.Maximum = 300;
            this.setupScrollBarNormativeMinPressure.Minimum = -600;
            this.setupScrollBarNormativeMinPressure.Name = "setupScrollBarNormativeMinPressure";
            this.setupScrollBarNormativeMinPressure.SmallChange = 25;
            this.setupScrollBarNormativeMinPressure.TabStop = true;
            this.setupScrollBarNormativeMinPressure.Value = -400;
            this.setupScrollBarNormativeMinPressure.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMinPressure_ValueChanged);
            // 
            // labelNormativeMaxVolume
            // 
            resources.ApplyResources(this.labelNormativeMaxVolume, "labelNormativeMaxVolume");
            this.labelNormativeMaxVolume.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMaxVolume.BorderWidth = 1F;
            this.labelNormativeMaxVolume.Name = "labelNormativeMaxVolume";
            this.labelNormativeMaxVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMaxVolume.SubIndicatorItem01 = true;
            this.labelNormativeMaxVolume.SubText = "";
            this.labelNormativeMaxVolume.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMinVolume
            // 
            resources.ApplyResources(this.labelNormativeMinVolume, "labelNormativeMinVolume");
            this.labelNormativeMinVolume.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMinVolume.BorderWidth = 1F;
            this.labelNormativeMinVolume.Name = "labelNormativeMinVolume";
            this.labelNormativeMinVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMinVolume.SubIndicatorItem01 = true;
            this.labelNormativeMinVolume.SubText = "";
            this.labelNormativeMinVolume.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMaxPressure
            // 
            resources.ApplyResources(this.labelNormativeMaxPressure, "labelNormativeMaxPressure");
            this.labelNormativeMaxPressure.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMaxPressure.BorderWidth = 1F;
            this.labelNormativeMaxPressure.Name = "labelNormativeMaxPressure";
            this.labelNormativeMaxPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMaxPressure.SubIndicatorItem01 = true;
            this.labelNormativeMaxPressure.SubText = "";
            this.labelNormativeMaxPressure.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMinPressure
            // 
            this.labelNormativeMinPressure.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMinPressure.BorderWidth = 1F;
            resources.ApplyResources(this.labelNormativeMinPressure, "labelNormativeMinPressure");
            this.labelNormativeMinPressure.Name = "labelNormativeMinPressure";
            this.labelNormativeMinPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMinPressure.SubIndicatorItem01 = true;
            this.labelNormativeMinPressure.SubText = "";
            this.labelNormativeMinPressure.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // NormativeBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBoxNormativeBox);
            resources.ApplyResources(this, "$this");
            this.Name = "NormativeBoxControl";
            this.groupBoxNormativeBox.ResumeLayout(false);
            this.groupBoxNormativeBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private ZALNERO.Common.UI.GroupBox groupBoxNormativeBox;
        private ZALNERO.Common.UI.SetupScrollBar setupScrollBarNormativeMaxVolume;
        private ZALNERO.Common.UI.SetupScrollBar setupScrollBarNormativeMinVolume;
        private ZALNERO.Common.UI.SetupScrollBar setupScrollBarNormativeMaxPressure;
        private ZALNERO.Common.UI.SetupScrollBar setupScrollBarNormativeMinPressure;
        private ZALNERO.Common.UI.Label labelNormativeMaxVolume;
        private ZALNERO.Common.UI.Label labelNormativeMinVolume;
        private ZALNERO.Common.UI.Label labelNormativeMaxPressure;
        private ZALNERO.Common.UI.Label labelNormativeMinPressure;
        private ZALNERO.Common.UI.CheckBox checkBoxShowNormativeBox;
    }
}
