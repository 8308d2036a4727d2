/*
 * Shows four readings in a two-row grid of caption, value and unit labels: volume and pressure on
 * top, compliance (or admittance) and gradient below. Each text setter posts its label change to
 * the synchronization context captured at construction, so it may be called from any thread. The
 * control must be built on a thread whose SynchronizationContext.Current is set, or every setter
 * fails on a null context. The compliance and gradient row is hidden by HideComplianceAndGradient
 * and shown again by the next compliance or gradient update. Both share the hiddenControls flag,
 * and both run on the UI thread.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace ImpTestUI.Tymp
{
	public class TympTextFieldSmall : IaUserControl
	{
		/// <summary>
		/// True from a completed hide until the next show; read and written only on the UI thread,
		/// inside posted delegates or ShowComplianceAndGradient.
		/// </summary>
		private bool hiddenControls;

		private SynchronizationContext syncContext;

		private IContainer components = null;

		private TableLayoutPanel tableLayoutPanel2;

		private Label labelComplianceValue;

		private Label labelPressureUnit;

		private Label labelGradientUnit;

		private Label labelPressureValue;

		private Label labelGradientValue;

		private Label labelVolumeValue;

		private Label labelVolumeUnit;

		private Label labelComplianceUnit;

		private Label labelCompliance;

		private Label labelVolume;

		private Label labelPressure;

		private Label labelGradient;

		public TympTextFieldSmall()
		{
			this.InitializeComponent();
			// Captured on the creating thread; every setter posts its label changes here.
			this.syncContext = SynchronizationContext.Current;
			this.labelCompliance.Text = Resources.StringComplianceShort;
			this.labelGradient.Text = Resources.StringGradientShort;
			this.labelPressure.Text = Resources.StringPressureShort;
			this.labelVolume.Text = Resources.StringVolumeShort;
			// These unit setters post rather than assign, so the units appear only when the UI
			// thread drains its queue after construction; the compliance call also resets the
			// caption to the compliance text.
			this.SetVolumeUnit(Resources.StringMl);
			this.SetGradientUnit(Resources.StringMl);
			this.SetComplianceUnit(Resources.StringMl, TympViewTerm.Compliance);
			this.SetPressureUnit(Resources.StringDapa);
		}

		/// <summary>
		/// Sets ForeColor directly instead of posting, so the caller must already be on the UI
		/// thread; it replaces the designer's value colour on all four value labels.
		/// </summary>
		public void SetEarSide(EarSide earSide)
		{
			// Any side other than Left is coloured red.
			if (earSide == EarSide.Left)
			{
				this.labelVolumeValue.ForeColor = Colors.Blue;
				this.labelPressureValue.ForeColor = Colors.Blue;
				this.labelGradientValue.ForeColor = Colors.Blue;
				this.labelComplianceValue.ForeColor = Colors.Blue;
				return;
			}
			this.labelVolumeValue.ForeColor = Colors.Red;
			this.labelPressureValue.ForeColor = Colors.Red;
			this.labelGradientValue.ForeColor = Colors.Red;
			this.labelComplianceValue.ForeColor = Colors.Red;
		}

		/// <summary>
		/// Formats the volume and, when invalid, dashes the other three values. For example, 1.234
		/// shows "1.23", or "&gt;1.2" when isvalid is false and invaliddecimals is 1. NaN passes no
		/// test below, so the label is left blank.
		/// </summary>
		public void SetVolume(double value, bool isvalid, int invaliddecimals)
		{
			// For example, invaliddecimals 2 gives "F2"; this format is used only by the invalid
			// branch below.
			string invalidDecimalFormat = "F" + invaliddecimals.ToString();
			string newText = "";
			// A zero or negative value skips both formats and falls through to the dash check
			// below.
			if (!double.IsNaN(value) && value > 0.0)
			{
				newText = value.ToString("0.00", CultureInfo.InvariantCulture);
			}
			if (!isvalid && !double.IsNaN(value) && value > 0.0)
			{
				newText = ">" + value.ToString(invalidDecimalFormat, CultureInfo.InvariantCulture);
			}
			// Runs last so it overrides both formats. For example, 0.00005 passes the > 0 tests
			// but still shows "-".
			if (value <= 0.0001)
			{
				newText = "-";
			}
			this.syncContext.Post(delegate
			{
				this.labelVolumeValue.Text = newText + " ";
			}, null);
			// These posts queue behind the volume post, so all four labels change in order on the
			// UI thread.
			if (!isvalid)
			{
				this.syncContext.Post(delegate
				{
					this.labelComplianceValue.Text = "-";
				}, null);
				this.syncContext.Post(delegate
				{
					this.labelGradientValue.Text = "-";
				}, null);
				this.syncContext.Post(delegate
				{
					this.labelPressureValue.Text = "-";
				}, null);
			}
		}

		/// <summary>
		/// The text is shown as given plus a trailing space; any formatting is the caller's.
		/// </summary>
		public void SetCompliance(string text)
		{
			this.syncContext.Post(delegate
			{
				this.labelComplianceValue.Text = text + " ";
				this.ShowComplianceAndGradient();
			}, null);
		}

		public void SetGradient(string text)
		{
			this.syncContext.Post(delegate
			{
				this.labelGradientValue.Text = text + " ";
				this.ShowComplianceAndGradient();
			}, null);
		}

		/// <summary>
		/// Touches only the top row, so it neither shows nor hides anything.
		/// </summary>
		public void SetPressure(string text)
		{
			this.syncContext.Post(delegate
			{
				this.labelPressureValue.Text = text + " ";
			}, null);
		}

		public void SetVolumeUnit(string text)
		{
			this.syncContext.Post(delegate
			{
				this.labelVolumeUnit.Text = " " + text;
			}, null);
		}

		public void SetGradientUnit(string text)
		{
			this.syncContext.Post(delegate
			{
				this.labelGradientUnit.Text = " " + text;
				// Any compliance or gradient text or unit update shows the hidden fields again, so
				// hide only after those setters.
				this.ShowComplianceAndGradient();
			}, null);
		}

		/// <summary>
		/// Compliance selects the compliance caption; any other view term selects the admittance
		/// caption. The unit text is applied in both cases.
		/// </summary>
		public void SetComplianceUnit(string text, TympViewTerm viewTerm)
		{
			this.syncContext.Post(delegate
			{
				this.labelComplianceUnit.Text = " " + text;
				if (viewTerm == TympViewTerm.Compliance)
				{
					this.labelCompliance.Text = Resources.StringComplianceShort;
				}
				else
				{
					this.labelCompliance.Text = Resources.StringAdmittanceShort;
				}
				this.ShowComplianceAndGradient();
			}, null);
		}

		public void SetPressureUnit(string text)
		{
			this.syncContext.Post(delegate
			{
				this.labelPressureUnit.Text = " " + text;
			}, null);
		}

		public void HideComplianceAndGradient()
		{
			this.syncContext.Post(delegate
			{
				// An exception from any step skips the remaining hides and corner changes, and it
				// is swallowed.
				try
				{
					this.labelCompliance.Hide();
					this.labelComplianceValue.Hide();
					this.labelComplianceUnit.Hide();
					this.labelGradient.Hide();
					this.labelGradientValue.Hide();
					this.labelGradientUnit.Hide();
					// With one row left, these two cells take the full right and left corners.
					this.labelPressureUnit.RoundCorners = Corners.Right;
					this.labelVolume.RoundCorners = Corners.Left;
				}
				catch
				{
				}
				// Set even if a Hide throws, so a later show still restores the controls.
				this.hiddenControls = true;
			}, null);
		}

		/// <summary>
		/// Touches controls directly, so it must run on the UI thread; the setters call it from
		/// inside their posted delegates.
		/// </summary>
		public void ShowComplianceAndGradient()
		{
			// Does nothing unless a hide has run, so repeated setter calls leave visibility and
			// corners unchanged; corners go back to the designer's TopRight and TopLeft.
			if (this.hiddenControls)
			{
				this.hiddenControls = false;
				this.labelCompliance.Show();
				this.labelComplianceValue.Show();
				this.labelComplianceUnit.Show();
				this.labelGradient.Show();
				this.labelGradientValue.Show();
				this.labelGradientUnit.Show();
				this.labelPressureUnit.RoundCorners = Corners.TopRight;
				this.labelVolume.RoundCorners = Corners.TopLeft;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Captions sit in columns 1 and 4, values in 2 and 5, and units in 3 and 6, with row 0 for
		/// volume and pressure and row 1 for compliance and gradient. The corner labels round the
		/// block's four outer corners. Value labels use Style2 with a blue text colour, while
		/// captions and units use Style1 in black. ApplyResources loads each control's remaining
		/// layout settings from the resource file.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(TympTextFieldSmall));
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.labelComplianceValue = new Label();
			this.labelPressureUnit = new Label();
			this.labelGradientUnit = new Label();
			this.labelPressureValue = new Label();
			this.labelGradientValue = new Label();
			this.labelVolumeValue = new Label();
			this.labelVolumeUnit = new Label();
			this.labelComplianceUnit = new Label();
			this.labelCompliance = new Label();
			this.labelVolume = new Label();
			this.labelPressure = new Label();
			this.labelGradient = new Label();
			this.tableLayoutPanel2.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.labelComplianceValue, 2, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelPressureUnit, 6, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelGradientUnit, 6, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelPressureValue, 5, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelGradientValue, 5, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelVolumeValue, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelVolumeUnit, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelComplianceUnit, 3, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelCompliance, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelVolume, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelPressure, 4, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelGradient, 4, 1);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			componentResourceManager.ApplyResources(this.labelComplianceValue, "labelComplianceValue");
			this.labelComplianceValue.BackColor = Color.FromArgb(230, 241, 244);
			this.labelComplianceValue.ForeColor = Color.FromArgb(0, 89, 154);
			this.labelComplianceValue.Name = "labelComplianceValue";
			this.labelComplianceValue.PaintType = Label.PaintTypes.Style2;
			this.labelComplianceValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelComplianceValue.Trim = false;
			componentResourceManager.ApplyResources(this.labelPressureUnit, "labelPressureUnit");
			this.labelPressureUnit.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPressureUnit.ForeColor = Color.Black;
			this.labelPressureUnit.Name = "labelPressureUnit";
			this.labelPressureUnit.PaintType = Label.PaintTypes.Style1;
			this.labelPressureUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPressureUnit.RoundCorners = Corners.TopRight;
			this.labelPressureUnit.Trim = false;
			componentResourceManager.ApplyResources(this.labelGradientUnit, "labelGradientUnit");
			this.labelGradientUnit.BackColor = Color.FromArgb(230, 241, 244);
			this.labelGradientUnit.ForeColor = Color.Black;
			this.labelGradientUnit.Name = "labelGradientUnit";
			this.labelGradientUnit.PaintType = Label.PaintTypes.Style1;
			this.labelGradientUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelGradientUnit.RoundCorners = Corners.BottomRight;
			this.labelGradientUnit.Trim = false;
			componentResourceManager.ApplyResources(this.labelPressureValue, "labelPressureValue");
			this.labelPressureValue.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPressureValue.ForeColor = Color.FromArgb(0, 89, 154);
			this.labelPressureValue.Name = "labelPressureValue";
			this.labelPressureValue.PaintType = Label.PaintTypes.Style2;
			this.labelPressureValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPressureValue.Trim = false;
			componentResourceManager.ApplyResources(this.labelGradientValue, "labelGradientValue");
			this.labelGradientValue.BackColor = Color.FromArgb(230, 241, 244);
			this.labelGradientValue.ForeColor = Color.FromArgb(0, 89, 154);
			this.labelGradientValue.Name = "labelGradientValue";
			this.labelGradientValue.PaintType = Label.PaintTypes.Style2;
			this.labelGradientValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelGradientValue.Trim = false;
			componentResourceManager.ApplyResources(this.labelVolumeValue, "labelVolumeValue");
			this.labelVolumeValue.BackColor = Color.FromArgb(230, 241, 244);
			this.labelVolumeValue.ForeColor = Color.FromArgb(0, 89, 154);
			this.labelVolumeValue.Name = "labelVolumeValue";
			this.labelVolumeValue.PaintType = Label.PaintTypes.Style2;
			this.labelVolumeValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelVolumeValue.Trim = false;
			componentResourceManager.ApplyResources(this.labelVolumeUnit, "labelVolumeUnit");
			this.labelVolumeUnit.BackColor = Color.FromArgb(230, 241, 244);
			this.labelVolumeUnit.ForeColor = Color.Black;
			this.labelVolumeUnit.Name = "labelVolumeUnit";
			this.labelVolumeUnit.PaintType = Label.PaintTypes.Style1;
			this.labelVolumeUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelVolumeUnit.Trim = false;
			componentResourceManager.ApplyResources(this.labelComplianceUnit, "labelComplianceUnit");
			this.labelComplianceUnit.BackColor = Color.FromArgb(230, 241, 244);
			this.labelComplianceUnit.ForeColor = Color.Black;
			this.labelComplianceUnit.Name = "labelComplianceUnit";
			this.labelComplianceUnit.PaintType = Label.PaintTypes.Style1;
			this.labelComplianceUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelComplianceUnit.Trim = false;
			componentResourceManager.ApplyResources(this.labelCompliance, "labelCompliance");
			this.labelCompliance.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompliance.ForeColor = Color.Black;
			this.labelCompliance.Name = "labelCompliance";
			this.labelCompliance.PaintType = Label.PaintTypes.Style1;
			this.labelCompliance.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompliance.RoundCorners = Corners.BottomLeft;
			this.labelCompliance.Trim = false;
			componentResourceManager.ApplyResources(this.labelVolume, "labelVolume");
			this.labelVolume.BackColor = Color.FromArgb(230, 241, 244);
			this.labelVolume.ForeColor = Color.Black;
			this.labelVolume.Name = "labelVolume";
			this.labelVolume.PaintType = Label.PaintTypes.Style1;
			this.labelVolume.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelVolume.RoundCorners = Corners.TopLeft;
			this.labelVolume.Trim = false;
			componentResourceManager.ApplyResources(this.labelPressure, "labelPressure");
			this.labelPressure.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPressure.ForeColor = Color.Black;
			this.labelPressure.Name = "labelPressure";
			this.labelPressure.PaintType = Label.PaintTypes.Style1;
			this.labelPressure.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPressure.Trim = false;
			componentResourceManager.ApplyResources(this.labelGradient, "labelGradient");
			this.labelGradient.BackColor = Color.FromArgb(230, 241, 244);
			this.labelGradient.ForeColor = Color.Black;
			this.labelGradient.Name = "labelGradient";
			this.labelGradient.PaintType = Label.PaintTypes.Style1;
			this.labelGradient.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelGradient.Trim = false;
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.tableLayoutPanel2);
			base.Name = "TympTextFieldSmall";
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
