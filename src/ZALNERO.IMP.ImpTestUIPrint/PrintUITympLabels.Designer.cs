namespace ZALNERO.IMP.ImpTestUIPrint
{
  partial class PrintUITympLabels
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (this.IsDisposed)
      {
        return;
      }
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUITympLabels));
      this.volumeLabel = new ZALNERO.Common.UI.Label();
      this.pressureLabel = new ZALNERO.Common.UI.Label();
      this.gradientLabel = new ZALNERO.Common.UI.Label();
      this.complianceLabel = new ZALNERO.Common.UI.Label();
      this.SuspendLayout();
      // 
      // volumeLabel
      // 
      resources.ApplyResources(this.volumeLabel, "volumeLabel");
      this.volumeLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
      this.volumeLabel.BorderWidth = 1F;
      this.volumeLabel.ForeColor = System.Drawing.Color.Black;
      this.volumeLabel.Name = "volumeLabel";
      this.volumeLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Transparent;
      this.volumeLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.volumeLabel.SubIndicatorItem01 = true;
      this.volumeLabel.SubText = "";
      this.volumeLabel.SubTextColor = System.Drawing.Color.DarkGray;
      // 
      // pressureLabel
      // 
      resources.ApplyResources(this.pressureLabel, "pressureLabel");
      this.pressureLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
      this.pressureLabel.BorderWidth = 1F;
      this.pressureLabel.ForeColor = System.Drawing.Color.Black;
      this.pressureLabel.Name = "pressureLabel";
      this.pressureLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Transparent;
      this.pressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.pressureLabel.SubIndicatorItem01 = true;
      this.pressureLabel.SubText = "";
      this.pressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
      // 
      // gradientLabel
      // 
      resources.ApplyResources(this.gradientLabel, "gradientLabel");
      this.gradientLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
      this.gradientLabel.BorderWidth = 1F;
      this.gradientLabel.ForeColor = System.Drawing.Color.Black;
      this.gradientLabel.Name = "gradientLabel";
      this.gradientLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Transparent;
      this.gradientLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.gradientLabel.SubIndicatorItem01 = true;
      this.gradientLabel.SubText = "";
      this.gradientLabel.SubTextColor = System.Drawing.Color.DarkGray;
      // 
      // complianceLabel
      // 
      resources.ApplyResources(this.complianceLabel, "complianceLabel");
      this.complianceLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
      this.complianceLabel.BorderWidth = 1F;
      this.complianceLabel.ForeColor = System.Drawing.Color.Black;
      this.complianceLabel.Name = "complianceLabel";
      this.complianceLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Transparent;
      this.complianceLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.complianceLabel.SubIndicatorItem01 = true;
      this.complianceLabel.SubText = "";
      this.complianceLabel.SubTextColor = System.Drawing.Color.DarkGray;
      // 
      // PrintUITympLabels
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.LightCoral;
      this.Controls.Add(this.complianceLabel);
      this.Controls.Add(this.gradientLabel);
      this.Controls.Add(this.pressureLabel);
      this.Controls.Add(this.volumeLabel);
      this.Name = "PrintUITympLabels";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private ZALNERO.Common.UI.Label volumeLabel;
    private ZALNERO.Common.UI.Label pressureLabel;
    private ZALNERO.Common.UI.Label gradientLabel;
    private ZALNERO.Common.UI.Label complianceLabel;
  }
}
