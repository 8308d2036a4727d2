namespace ImpTestUI.WBT
{
    partial class PredictorPanel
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
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.DropShadow = true;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZALNERO.Common.UI.Corners.All;
            this.panel1.Size = new System.Drawing.Size(922, 89);
            this.panel1.TabIndex = 0;
            // 
            // PredictorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Name = "PredictorPanel";
            this.Size = new System.Drawing.Size(922, 89);
            this.ResumeLayout(false);
        }

        private ZALNERO.Common.UI.Panel panel1;
    }
}
