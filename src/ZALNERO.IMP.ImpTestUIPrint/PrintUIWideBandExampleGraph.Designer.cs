namespace ZALNERO.IMP.ImpTestUIPrint
{
    public partial class PrintUIWideBandExampleGraph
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIWideBandExampleGraph));
            this.labelCondition = new ZALNERO.Common.UI.Label();
            this.SuspendLayout();
            // 
            // labelCondition
            // 
            resources.ApplyResources(this.labelCondition, "labelCondition");
            this.labelCondition.Name = "labelCondition";
            this.labelCondition.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelCondition.Trim = false;
            // 
            // PrintUIWideBandExampleGraph
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelCondition);
            this.Name = "PrintUIWideBandExampleGraph";
            this.Resize += new System.EventHandler(this.PrintUIWideBandExampleGraph_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZALNERO.Common.UI.Label labelCondition;
    }
}
