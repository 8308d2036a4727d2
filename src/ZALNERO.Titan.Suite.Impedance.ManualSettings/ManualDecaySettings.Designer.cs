namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    partial class ManualDecaySettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualDecaySettings));
            this.labelDuration = new ZALNERO.Common.UI.Label();
            this.manualVM = new ManualVolumeMeasurement();
            this.sliderDuration = new ZALNERO.Common.UI.Slider();
            this.SuspendLayout();
            // 
            // labelDuration
            // 
            resources.ApplyResources(this.labelDuration, "labelDuration");
            this.labelDuration.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelDuration.BorderWidth = 1F;
            this.labelDuration.Name = "labelDuration";
            this.labelDuration.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelDuration.SubIndicatorItem01 = true;
            this.labelDuration.SubText = "";
            this.labelDuration.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // manualVM
            // 
            this.manualVM.BackColor = System.Drawing.Color.Transparent;
            this.manualVM.CurrentIndex = -1;
            resources.ApplyResources(this.manualVM, "manualVM");
            this.manualVM.Name = "manualVM";
            this.manualVM.ProbeFrequency = 226;
            // 
            // sliderDuration
            // 
            this.sliderDuration.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderDuration, "sliderDuration");
            this.sliderDuration.ForeColor = System.Drawing.Color.White;
            this.sliderDuration.LargeChange = 5;
            this.sliderDuration.Maximum = 30;
            this.sliderDuration.Minimum = 10;
            this.sliderDuration.Name = "sliderDuration";
            this.sliderDuration.SmallChange = 5;
            this.sliderDuration.Snap = true;
            this.sliderDuration.TabStop = true;
            this.sliderDuration.ThumbSize = 5;
            this.sliderDuration.Value = 10;
            this.sliderDuration.ValueChanged += new System.EventHandler(this.sliderDuration_ValueChanged);
            // 
            // ManualDecaySettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.sliderDuration);
            this.Controls.Add(this.labelDuration);
            this.Controls.Add(this.manualVM);
            resources.ApplyResources(this, "$this");
            this.Name = "ManualDecaySettings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZALNERO.Common.UI.Label labelDuration;
        private ManualVolumeMeasurement manualVM;
        private ZALNERO.Common.UI.Slider sliderDuration;
    }
}
