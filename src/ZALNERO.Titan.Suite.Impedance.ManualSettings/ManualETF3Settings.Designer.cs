namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    partial class ManualETF3Settings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualETF3Settings));
            this.SuspendLayout();
            // 
            // ManualETF3Settings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "ManualETF3Settings";
            this.ResumeLayout(false);
        }
    }
}
