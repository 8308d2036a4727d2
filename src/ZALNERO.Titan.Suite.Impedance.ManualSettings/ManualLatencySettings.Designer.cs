namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    partial class ManualLatencySettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualLatencySettings));
            this.manuamlVM = new ManualVolumeMeasurement();
            this.SuspendLayout();
            // 
            // manuamlVM
            // 
            this.manuamlVM.BackColor = System.Drawing.Color.Transparent;
            this.manuamlVM.CurrentIndex = -1;
            resources.ApplyResources(this.manuamlVM, "manuamlVM");
            this.manuamlVM.Name = "manuamlVM";
            this.manuamlVM.ProbeFrequency = 226;
            // 
            // ManualLatencySettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.manuamlVM);
            resources.ApplyResources(this, "$this");
            this.Name = "ManualLatencySettings";
            this.ResumeLayout(false);
        }

        private ManualVolumeMeasurement manuamlVM;
    }
}
