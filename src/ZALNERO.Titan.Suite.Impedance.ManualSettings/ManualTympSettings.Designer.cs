namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    partial class ManualTympSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualTympSettings));
            this.buttonReleasePressure = new ZALNERO.Common.UI.Button();
            this.stopButton = new ZALNERO.Common.UI.Button();
            this.recordButton = new ZALNERO.Common.UI.Button();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboFrequency = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonReleasePressure
            // 
            resources.ApplyResources(this.buttonReleasePressure, "buttonReleasePressure");
            this.buttonReleasePressure.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonReleasePressure.Name = "buttonReleasePressure";
            this.buttonReleasePressure.Click += new System.EventHandler(this.buttonReleasePressure_Click);
            // 
            // stopButton
            // 
            resources.ApplyResources(this.stopButton, "stopButton");
            this.stopButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.stopButton.Name = "stopButton";
            this.toolTip1.SetToolTip(this.stopButton, resources.GetString("stopButton.ToolTip"));
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // recordButton
            // 
            resources.ApplyResources(this.recordButton, "recordButton");
            this.recordButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.recordButton.Name = "recordButton";
            this.toolTip1.SetToolTip(this.recordButton, resources.GetString("recordButton.ToolTip"));
            this.recordButton.Click += new System.EventHandler(this.recordButton_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboFrequency, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboFrequency
            // 
            resources.ApplyResources(this.comboFrequency, "comboFrequency");
            this.comboFrequency.FormattingEnabled = true;
            this.comboFrequency.Items.AddRange(new object[] {
            resources.GetString("comboFrequency.Items"),
            resources.GetString("comboFrequency.Items1"),
            resources.GetString("comboFrequency.Items2"),
            resources.GetString("comboFrequency.Items3")});
            this.comboFrequency.Name = "comboFrequency";
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // ManualTympSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonReleasePressure);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.recordButton);
            this.Name = "ManualTympSettings";
            this.Load += new System.EventHandler(this.ManualTympSettings_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboFrequency;
        private ZALNERO.Common.UI.Button recordButton;
        private ZALNERO.Common.UI.Button stopButton;
        private ZALNERO.Common.UI.ToolTip toolTip1;
        private ZALNERO.Common.UI.Button buttonReleasePressure;
    }
}
