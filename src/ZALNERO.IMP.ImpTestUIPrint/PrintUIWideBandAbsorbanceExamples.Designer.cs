namespace ZALNERO.IMP.ImpTestUIPrint
{
    public partial class PrintUIWideBandAbsorbanceExamples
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIWideBandAbsorbanceExamples));
            this.labelTestName = new ZALNERO.Common.UI.Label();
            this.SuspendLayout();
            // 
            // labelTestName
            // 
            resources.ApplyResources(this.labelTestName, "labelTestName");
            this.labelTestName.Name = "labelTestName";
            this.labelTestName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTestName.Trim = false;
            // 
            // PrintUIWideBandAbsorbanceExamples
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelTestName);
            this.Name = "PrintUIWideBandAbsorbanceExamples";
            this.Resize += new System.EventHandler(this.PrintUIWideBandAbsorbanceExamples_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZALNERO.Common.UI.Label labelTestName;
    }
}
