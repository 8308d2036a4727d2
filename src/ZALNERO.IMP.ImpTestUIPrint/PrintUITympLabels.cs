/*
 * Shows four tympanogram results, volume, pressure, compliance and gradient, as labels laid out in
 * two centred columns. Each value or unit setter stores its string and rebuilds the text of its
 * own label. resizeFields rebuilds all four texts and moves the columns, and it runs once in the
 * constructor and then on every Resize. SetTympTerminoligy only swaps the compliance wording,
 * which appears the next time the compliance label's text is rebuilt. DrawLabels paints the
 * labels' texts onto a print Graphics without rendering the control.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ZALNERO.IMP.ImpTestUIPrint
{
  public partial class PrintUITympLabels : UserControl
	{
		#region Construction and Finalization

		public PrintUITympLabels()
		{
			InitializeComponent();
			// Replaces the LightCoral background set by the designer, so the labels show over
			// whatever is behind the control.
			this.BackColor = Color.Transparent;

			// Runs the layout once before the handler is attached, so the labels are placed and
			// labelled even if the control is never resized.
			this.resizeFields(this, new EventArgs());
			Resize += new EventHandler(this.resizeFields);
		}

		#endregion

    /// <summary>
    /// Draws each child label's text straight onto the target Graphics instead of rendering the
    /// control. Every child control must be a ZALNERO.Common.UI.Label, or the foreach cast throws
    /// InvalidCastException.
    /// </summary>
    public void DrawLabels(Graphics content, Rectangle bounds)
    {
      foreach (ZALNERO.Common.UI.Label label in Controls)
      {
        // The label position is relative to this control, so it is shifted by the control's
        // location and then by the bounds origin. For example, a label at (10,5) in a control at
        // (20,30) with bounds at (100,200) is drawn at (130,235).
        Point labelLocation = label.Location;
        labelLocation.Offset(Location);
        labelLocation.Offset(bounds.Location);
        ZALNERO.Common.UI.Shapes.DrawText(content, new System.Drawing.Rectangle(labelLocation, label.Size),
          label.Text, label.Font, label.TextAlign, label.ForeColor, HotkeyPrefix.Show, true);
      }
    }

    public void SetTympTerminoligy(ZALNERO.Titan.Suite.Impedance.Enums.TympViewTerm viewTerm)
    {
      // Only Compliance picks the compliance wording; every other view term falls through to
      // admittance.
      if (viewTerm == TympViewTerm.Compliance)
      {
        this.complianceTerm = ImpCommon.Properties.Resources.StringCompliance;
        this.complianceTermShort = ImpCommon.Properties.Resources.StringComplianceShort;
        return;
      }

      this.complianceTerm = ImpCommon.Properties.Resources.StringAdmittance;
      this.complianceTermShort = ImpCommon.Properties.Resources.StringAdmittanceShort;
    }

		/// <remarks>
		///   See also <see cref="Control.Resize"/>.
		/// </remarks>
		private void resizeFields(Object sender, EventArgs e)
		{
      // Below 250 pixels the short captions are used. Null values or units concatenate as empty
      // text.
      if (this.Width < 250)
      {
        this.volumeLabel.Text = ImpCommon.Properties.Resources.StringVolumeShort + ": " + this.VolumeValue + " " + this.VolumeUnit;
        this.pressureLabel.Text = ImpCommon.Properties.Resources.StringPressureShort + ": " + this.PressureValue + " " + this.PressureUnit;
        this.complianceLabel.Text = this.complianceTermShort + ": " + this.ComplianceValue + " " + this.ComplianceUnit;
        this.gradientLabel.Text = ImpCommon.Properties.Resources.StringGradientShort + ": " + this.GradientValue + " " + this.GradientUnit;
      }
      else
      {
        this.volumeLabel.Text = ImpCommon.Properties.Resources.StringVolume + ": " + this.VolumeValue + " " + this.VolumeUnit;
        this.pressureLabel.Text = ImpCommon.Properties.Resources.StringPressure + ": " + this.PressureValue + " " + this.PressureUnit;
        this.complianceLabel.Text = this.complianceTerm + ": " + this.ComplianceValue + " " + this.ComplianceUnit;
        this.gradientLabel.Text = ImpCommon.Properties.Resources.StringGradient + ": " + this.GradientValue + " " + this.GradientUnit;
      }


			// The left column is as wide as its wider label plus a 40-pixel gap, and the right
			// column adds its wider label. For example, with volume 80, compliance 100, pressure
			// 90 and gradient 70, width = 140 + 90 = 230.
			int volumeComplianceWidth = Math.Max(this.volumeLabel.Width, this.complianceLabel.Width) + 40;
			int width = volumeComplianceWidth + Math.Max(this.pressureLabel.Width, this.gradientLabel.Width);

      // Centres the block: in a 300-pixel control x = 35 and pressureX = 175. When the block is
      // wider than the control, x goes negative.
      int x = (this.Width - width) / 2;
      int pressureX = x + volumeComplianceWidth;

      // Only X is changed; each label keeps the Y it was given by the designer.
      Point location = this.volumeLabel.Location;
      location.X = x;
      this.volumeLabel.Location = location;

      location = this.complianceLabel.Location;
      location.X = x;
      this.complianceLabel.Location = location;

      location = this.pressureLabel.Location;
      location.X = pressureX;
      this.pressureLabel.Location = location;

      location = this.gradientLabel.Location;
      location.X = pressureX;
      this.gradientLabel.Location = location;
		}

    public string VolumeValue
		{
			get { return this.volumeValue; }
			set
			{
				this.volumeValue = value;
        // Unlike resizeFields, the setters switch to short captions below 200 pixels. They change
        // only the text and do not move the columns.
        if (this.Width < 200)
        {
          this.volumeLabel.Text = ImpCommon.Properties.Resources.StringVolumeShort + ": " + this.VolumeValue + " " + this.VolumeUnit;
        }
        else
        {
          this.volumeLabel.Text = ImpCommon.Properties.Resources.StringVolume + ": " + this.VolumeValue + " " + this.VolumeUnit;
        }
			}
		}

    public string VolumeUnit
		{
			get { return this.volumeUnit; }
			set
			{
				this.volumeUnit = value;
        if (this.Width < 200)
        {
          this.volumeLabel.Text = ImpCommon.Properties.Resources.StringVolumeShort + ": " + this.VolumeValue + " " + this.VolumeUnit;
        }
        else
        {
          this.volumeLabel.Text = ImpCommon.Properties.Resources.StringVolume + ": " + this.VolumeValue + " " + this.VolumeUnit;
        }
			}
		}

    public string PressureValue
		{
			get { return this.pressureValue; }
			set
			{
				this.pressureValue = value;
        if (this.Width < 200)
        {
          this.pressureLabel.Text = ImpCommon.Properties.Resources.StringPressureShort + ": " + this.PressureValue + " " + this.PressureUnit;
        }
        else
        {
          this.pressureLabel.Text = ImpCommon.Properties.Resources.StringPressure + ": " + this.PressureValue + " " + this.PressureUnit;
        }
			}
		}

    public string PressureUnit
		{
			get { return this.pressureUnit; }
			set
			{
				this.pressureUnit = value;
        if (this.Width < 200)
        {
          this.pressureLabel.Text = ImpCommon.Properties.Resources.StringPressureShort + ": " + this.PressureValue + " " + this.PressureUnit;
        }
        else
        {
          this.pressureLabel.Text = ImpCommon.Properties.Resources.StringPressure + ": " + this.PressureValue + " " + this.PressureUnit;
        }
			}
		}

    public string ComplianceValue
		{
			get { return this.complianceValue; }
			set
			{
        this.complianceValue = value;
        if (this.Width < 200)
        {
          this.complianceLabel.Text = this.complianceTermShort + ": " + this.ComplianceValue + " " + this.ComplianceUnit;
        }
        else
        {
          this.complianceLabel.Text = this.complianceTerm + ": " + this.ComplianceValue + " " + this.ComplianceUnit;
        }
			}
		}

    public string ComplianceUnit
		{
			get { return this.complianceUnit; }
			set
			{
        this.complianceUnit = value;
        if (this.Width < 200)
        {
          this.complianceLabel.Text = this.complianceTermShort + ": " + this.ComplianceValue + " " + this.ComplianceUnit;
        }
        else
        {
          this.complianceLabel.Text = this.complianceTerm + ": " + this.ComplianceValue + " " + this.ComplianceUnit;
        }
			}
		}

    public string GradientValue
		{
			get { return this.gradientValue; }
			set
			{
				this.gradientValue = value;
        if (this.Width < 200)
        {
          this.gradientLabel.Text = ImpCommon.Properties.Resources.StringGradientShort + ": " + this.GradientValue + " " + this.GradientUnit;
        }
        else
        {
          this.gradientLabel.Text = ImpCommon.Properties.Resources.StringGradient + ": " + this.GradientValue + " " + this.GradientUnit;
        }
			}
		}

    public string GradientUnit
		{
			get { return this.gradientUnit; }
			set
			{
				this.gradientUnit = value;
        if (this.Width < 200)
        {
          this.gradientLabel.Text = ImpCommon.Properties.Resources.StringGradientShort + ": " + this.GradientValue + " " + this.GradientUnit;
        }
        else
        {
          this.gradientLabel.Text = ImpCommon.Properties.Resources.StringGradient + ": " + this.GradientValue + " " + this.GradientUnit;
        }
			}
		}

		private string volumeValue;
		private string volumeUnit;
		private string pressureValue;
		private string pressureUnit;
		private string complianceValue;
		private string complianceUnit;
		private string gradientValue;
    private string gradientUnit;
    /// <summary>
    /// Starts with the compliance wording until SetTympTerminoligy picks otherwise.
    /// </summary>
    private string complianceTerm = ImpCommon.Properties.Resources.StringCompliance;
    private string complianceTermShort = ImpCommon.Properties.Resources.StringComplianceShort;
  }
}
