namespace ImpTestUI
{
    partial class ESRTControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ESRTControl));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.esrtGraphControl = new ImpTestUI.ESRT.ESRTGraphControl();
            this.esrtTableControl = new ImpTestUI.ESRT.TagLineTable();
            this.panelWithHeadline = new PanelWithHeadline();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.esrtGraphControl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.esrtTableControl, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // esrtGraphControl
            // 
            this.esrtGraphControl.BackColor = System.Drawing.Color.Transparent;
            this.esrtGraphControl.CurrentTestIndex = -1;
            resources.ApplyResources(this.esrtGraphControl, "esrtGraphControl");
            this.esrtGraphControl.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.None;
            this.esrtGraphControl.IsEditable = false;
            this.esrtGraphControl.Name = "esrtGraphControl";
            // 
            // esrtTableControl
            // 
            resources.ApplyResources(this.esrtTableControl, "esrtTableControl");
            this.esrtTableControl.BackColor = System.Drawing.Color.Transparent;
            this.esrtTableControl.CurrentTestIndex = 0;
            this.esrtTableControl.IsEditable = false;
            this.esrtTableControl.Name = "esrtTableControl";
            // 
            // panelWithHeadline
            // 
            resources.ApplyResources(this.panelWithHeadline, "panelWithHeadline");
            this.panelWithHeadline.BackColor = System.Drawing.Color.Transparent;
            this.panelWithHeadline.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.panelWithHeadline.Heading = "Set this Headline";
            this.panelWithHeadline.Name = "panelWithHeadline";
            // 
            // ESRTControl
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panelWithHeadline);
            this.Name = "ESRTControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private PanelWithHeadline panelWithHeadline;
        private ImpTestUI.ESRT.ESRTGraphControl esrtGraphControl;
        private ImpTestUI.ESRT.TagLineTable esrtTableControl;
    }
}
