namespace ZALNERO.ABRIS.TestUI
{
    partial class SimpleGraph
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.panel2 = new ZALNERO.Common.UI.Panel();
            this.chart1 = new ZALNERO.Common.IaGraph.Chart();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.DropShadow = true;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZALNERO.Common.UI.Corners.All;
            this.panel1.Size = new System.Drawing.Size(619, 307);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chart1);
            this.panel2.Location = new System.Drawing.Point(40, 54);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(532, 184);
            this.panel2.TabIndex = 0;
            // 
            // chart1
            // 
            this.chart1.BackColor = System.Drawing.Color.White;
            this.chart1.CurvesInFront = false;
            this.chart1.Location = new System.Drawing.Point(117, 42);
            this.chart1.LockMarkerToMouse = null;
            this.chart1.Name = "chart1";
            this.chart1.ShowCoordinateSystems = true;
            this.chart1.Size = new System.Drawing.Size(262, 89);
            this.chart1.TabIndex = 0;
            this.chart1.TitleText = "";
            this.chart1.TitleTextColor = System.Drawing.Color.Black;
            // 
            // SimpleGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.panel1);
            this.Name = "SimpleGraph";
            this.Size = new System.Drawing.Size(619, 307);
            this.Resize += new System.EventHandler(this.SimpleGraph_Resize);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.Panel panel2;
        private ZALNERO.Common.IaGraph.Chart chart1;
    }
}
