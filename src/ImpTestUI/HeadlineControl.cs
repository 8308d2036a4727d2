/*
 * Shows a heading label with an ear icon beside it, coloured and chosen by the ear side. Setting
 * EarSide sets the colour and image, then reassigns Heading so the text, font and positions are
 * laid out again. The Heading setter places the icon and the label for the current side, either
 * centred or from a fixed left offset. Changing EarIconAlwaysInRightSide alone moves nothing.
 */
namespace ImpTestUI
{
  using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.Resources;
  using ZALNERO.Common.UI;
  using ZALNERO.Common.GeneralSuiteAndModuleInterface;
  using ZALNERO.SuiteCommon.SuiteResources.Properties;

  public class HeadlineControl : IaUserControl
  {
    private EarSide earSide;
    private string heading;
    private Image leftEarImage;
    private Image rightEarImage;
    private bool earIconAlwaysInRightSide;
    private IContainer components = null;
    private PictureBox earSidePictureBox;
    private ZALNERO.Common.UI.Label headingLabel;

    public HeadlineControl()
    {
      this.InitializeComponent();
      this.leftEarImage = Resources.Ear_blue_24x24;
      this.rightEarImage = Resources.Ear_red_24x24;
      this.heading = "Set this Headline";
      // This must follow the image loads because the setter copies them into the picture box; it
      // also runs the Heading layout.
      this.EarSide = EarSide.Left;
      this.earIconAlwaysInRightSide = false;
    }

    public EarSide EarSide
    {
      get { return earSide; }
      set
      {
        earSide = value;
        switch (this.earSide)
        {
          case EarSide.Left:
            this.headingLabel.ForeColor = ZALNERO.Common.UI.Colors.Blue;
            this.earSidePictureBox.Image = this.leftEarImage;
            break;

          case EarSide.Right:
            this.headingLabel.ForeColor = ZALNERO.Common.UI.Colors.Red;
            this.earSidePictureBox.Image = this.rightEarImage;
            break;

          case EarSide.Undefined:
            this.headingLabel.ForeColor = Color.Black;
            this.earSidePictureBox.Image = null;
            break;
        }

        // Reassigning the same text reruns the font, text and position layout for the new side.
        this.Heading = this.heading;
      }
    }

    public string Heading
    {
      get { return heading; }
      set
      {
        heading = value;
        this.headingLabel.Font = new Font("Tahoma", 14, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.headingLabel.Text = this.heading;
        // This centres the icon-and-label pair, for example (300 - (120 + 24)) / 2 = 78. It goes
        // negative when the pair is wider than the control.
        int position = (this.Width - (this.headingLabel.Width + this.earSidePictureBox.Width)) / 2;

        // With the flag set, the pair starts 3 pixels from the left instead of centred. Left still
        // puts the icon before the label.
        if (earIconAlwaysInRightSide == true)
        {
          position = 3;

          switch (this.earSide)
          {
            case EarSide.Left:
              this.earSidePictureBox.Left = position;
              this.headingLabel.Left = position + this.earSidePictureBox.Width;
              break;

            case EarSide.Right:
              this.earSidePictureBox.Left = position + this.headingLabel.Width;
              this.headingLabel.Left = position;
              break;

            // Undefined leaves the positions as they were and repeats the black colour and empty
            // image set by EarSide.
            case EarSide.Undefined:
              this.headingLabel.ForeColor = Color.Black;
              this.earSidePictureBox.Image = null;
              break;
          }
          return;
        }

        // In the centred layout, Left puts the icon at the position with the label after it. Right
        // puts the label there with the icon after the label's width.
        switch (this.earSide)
        {
          case EarSide.Left:
            this.earSidePictureBox.Left = position;
            this.headingLabel.Left = position + this.earSidePictureBox.Width;
            break;

          case EarSide.Right:
            this.earSidePictureBox.Left = position + this.headingLabel.Width;
            this.headingLabel.Left = position;
            break;

          case EarSide.Undefined:
            this.headingLabel.ForeColor = Color.Black;
            this.earSidePictureBox.Image = null;
            break;
        }
      }
    }

    public bool EarIconAlwaysInRightSide
    {
      get { return this.earIconAlwaysInRightSide; }
      // No layout runs here; the change shows on the next Heading or EarSide assignment.
      set { this.earIconAlwaysInRightSide = value; }
    }

    protected override void Dispose(bool disposing)
    {
      try
      {
        if (disposing && (components != null))
        {
          components.Dispose();
        }
        base.Dispose(disposing);
      }
      catch
      { }
    }

    /// <summary>
    /// Sizes and positions for both children and the control come from resource entries keyed by
    /// these names. Both children exist before the constructor sets EarSide.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(HeadlineControl));
      this.earSidePictureBox = new PictureBox();
      this.headingLabel = new ZALNERO.Common.UI.Label();
      ((ISupportInitialize)(this.earSidePictureBox)).BeginInit();
      this.SuspendLayout();
      //
      // earSidePictureBox
      //
      resources.ApplyResources(this.earSidePictureBox, "earSidePictureBox");
      this.earSidePictureBox.Name = "earSidePictureBox";
      this.earSidePictureBox.TabStop = false;
      //
      // headingLabel
      //
      resources.ApplyResources(this.headingLabel, "headingLabel");
      this.headingLabel.BorderColor = Color.FromArgb(60, 0, 0, 0);
      this.headingLabel.BorderWidth = 1F;
      this.headingLabel.ForeColor = Color.Black;
      this.headingLabel.Name = "headingLabel";
      this.headingLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Underline;
      this.headingLabel.RequiredIndicatorAlign = ContentAlignment.TopRight;
      //
      // HeadlineControl
      //
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.Transparent;
      this.Controls.Add(this.earSidePictureBox);
      this.Controls.Add(this.headingLabel);
      this.Name = "HeadlineControl";
      ((ISupportInitialize)(this.earSidePictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
