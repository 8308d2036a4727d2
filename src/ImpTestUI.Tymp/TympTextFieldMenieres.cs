/*
 * Shows two pressure readings, two compliance readings and the difference of each pair, in one of
 * two table layouts. The constructor builds both layouts, fills their captions from localized
 * resources and then picks the large one. Every value setter writes its text to the matching label
 * in both layouts, so SetSize can swap layouts at any time without losing what is shown.
 * SetEarSide and SetComplianceUnit restyle labels across both layouts, and SetSize detaches both
 * panels before it reattaches one.
 */
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ImpCommon.Values;
using ZALNERO.Common;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ImpCommon.Properties;

namespace ImpTestUI.Tymp
{
	public class TympTextFieldMenieres : IaUserControl
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Large layout grid. Captions sit in columns 0 and 3, the two point values in columns 1
		/// and 2, and the differences in column 4, with pressure in row 0 and compliance in row 1.
		/// </summary>
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;

		private ZALNERO.Common.UI.Label labelPressure;

		private ZALNERO.Common.UI.Label labelPresPnt1Value;

		private ZALNERO.Common.UI.Label labelPresPnt2Value;

		private ZALNERO.Common.UI.Label labelPresDiff;

		private ZALNERO.Common.UI.Label labelPresDiffValue;

		private ZALNERO.Common.UI.Label labelCompliance;

		private ZALNERO.Common.UI.Label labelCompPnt1Value;

		private ZALNERO.Common.UI.Label labelCompPnt2Value;

		private ZALNERO.Common.UI.Label labelCompDiff;

		private ZALNERO.Common.UI.Label labelCompDiffValue;

		/// <summary>
		/// Fields ending in S belong to the medium layout. The two unit labels also belong only to
		/// that layout.
		/// </summary>
		private ZALNERO.Common.UI.Label labelCompDiffS;

		private ZALNERO.Common.UI.Label labelPresDiffS;

		private ZALNERO.Common.UI.Label labelPressureS;

		private ZALNERO.Common.UI.Label labelComplianceS;

		private ZALNERO.Common.UI.Label labelCompPnt2ValueS;

		private ZALNERO.Common.UI.Label labelPresPnt2ValueS;

		private ZALNERO.Common.UI.Label labelPresPnt1ValueS;

		private ZALNERO.Common.UI.Label labelCompDiffValueS;

		private ZALNERO.Common.UI.Label labelPresDiffValueS;

		private ZALNERO.Common.UI.Label labelComplianceUnit;

		private ZALNERO.Common.UI.Label labelPressureUnit;

		private ZALNERO.Common.UI.Label labelCompPnt1ValueS;

		/// <summary>
		/// Medium layout grid. Short captions are in column 1, point values in columns 2 and 3, the
		/// difference caption in column 4, the difference value in column 5 and units in column 6.
		/// Nothing is placed in column 0.
		/// </summary>
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;

		/// <summary>
		/// InitializeComponent has to run first because every label field is null until it creates
		/// them.
		/// </summary>
		public TympTextFieldMenieres()
		{
			this.InitializeComponent();
			// Each large caption joins the name and the unit as "name (unit) " with a trailing
			// space. SetComplianceUnit rebuilds the compliance captions in the same format.
			this.labelPressure.Text = Resources.StringPressure + " (" + Resources.StringDapa + ") ";
			this.labelPresDiff.Text = Resources.StringPresDiff + " (" + Resources.StringDapa + ") ";
			this.labelCompliance.Text = Resources.StringCompliance + " (" + Resources.StringMmho + ") ";
			this.labelCompDiff.Text = Resources.StringCompDiff + " (" + Resources.StringMmho + ") ";
			// The medium captions carry no unit, because that layout shows units in their own
			// column.
			this.labelPressureS.Text = Resources.StringPressureShort;
			this.labelPresDiffS.Text = Resources.StringPresDiffShort;
			this.labelComplianceS.Text = Resources.StringComplianceShort;
			this.labelCompDiffS.Text = Resources.StringComplianceDiffShort;
			this.labelComplianceUnit.Text = " " + Resources.StringMmho;
			this.labelPressureUnit.Text = " " + Resources.StringDapa;
			// The docking is set here, after the designer code, so each panel fills the control
			// once SetSize attaches it.
			this.tableLayoutPanel1.Dock = DockStyle.Top;
			this.tableLayoutPanel2.Dock = DockStyle.Fill;
			// InitializeComponent attaches both panels, so this call detaches the medium one and
			// keeps only the large layout.
			this.SetSize(TitanControlSize.Large);
		}

		/// <summary>
		/// Recolours all twelve value labels, six in each layout. Caption and unit labels keep
		/// their designer colours. Until this is first called, the value labels show the colours
		/// set in InitializeComponent.
		/// </summary>
		public void SetEarSide(EarSide earSide)
		{
			if (earSide == EarSide.ES_Left)
			{
				this.labelPresPnt1Value.ForeColor = Colors.Blue;
				this.labelPresPnt2Value.ForeColor = Colors.Blue;
				this.labelPresDiffValue.ForeColor = Colors.Blue;
				this.labelCompPnt1Value.ForeColor = Colors.Blue;
				this.labelCompPnt2Value.ForeColor = Colors.Blue;
				this.labelCompDiffValue.ForeColor = Colors.Blue;
				this.labelPresPnt1ValueS.ForeColor = Colors.Blue;
				this.labelPresPnt2ValueS.ForeColor = Colors.Blue;
				this.labelPresDiffValueS.ForeColor = Colors.Blue;
				this.labelCompPnt1ValueS.ForeColor = Colors.Blue;
				this.labelCompPnt2ValueS.ForeColor = Colors.Blue;
				this.labelCompDiffValueS.ForeColor = Colors.Blue;
				return;
			}
			// Every side other than left, including any unexpected value, falls through to red.
			this.labelPresPnt1Value.ForeColor = Colors.Red;
			this.labelPresPnt2Value.ForeColor = Colors.Red;
			this.labelPresDiffValue.ForeColor = Colors.Red;
			this.labelCompPnt1Value.ForeColor = Colors.Red;
			this.labelCompPnt2Value.ForeColor = Colors.Red;
			this.labelCompDiffValue.ForeColor = Colors.Red;
			this.labelPresPnt1ValueS.ForeColor = Colors.Red;
			this.labelPresPnt2ValueS.ForeColor = Colors.Red;
			this.labelPresDiffValueS.ForeColor = Colors.Red;
			this.labelCompPnt1ValueS.ForeColor = Colors.Red;
			this.labelCompPnt2ValueS.ForeColor = Colors.Red;
			this.labelCompDiffValueS.ForeColor = Colors.Red;
		}

		/// <summary>
		/// Each value goes to the label in both layouts, so switching size keeps the shown
		/// readings.
		/// </summary>
		public void SetPresPoint1(string text)
		{
			this.labelPresPnt1Value.Text = text;
			this.labelPresPnt1ValueS.Text = text;
		}

		public void SetPresPoint2(string text)
		{
			this.labelPresPnt2Value.Text = text;
			this.labelPresPnt2ValueS.Text = text;
		}

		public void SetCompPoint1(string text)
		{
			this.labelCompPnt1Value.Text = text;
			this.labelCompPnt1ValueS.Text = text;
		}

		public void SetCompPoint2(string text)
		{
			this.labelCompPnt2Value.Text = text;
			this.labelCompPnt2ValueS.Text = text;
		}

		public void SetCompDifference(string text)
		{
			this.labelCompDiffValue.Text = text;
			this.labelCompDiffValueS.Text = text;
		}

		public void SetPresDifference(string text)
		{
			this.labelPresDiffValue.Text = text;
			this.labelPresDiffValueS.Text = text;
		}

		/// <summary>
		/// This updates the large captions and the medium unit label together. The pressure unit
		/// stays fixed.
		/// </summary>
		public void SetComplianceUnit(string text)
		{
			// For a unit text of "ml", the caption becomes the compliance name followed by " (ml)
			// ". The medium short captions are not changed.
			this.labelCompliance.Text = Resources.StringCompliance + " (" + text + ") ";
			this.labelCompDiff.Text = Resources.StringCompDiff + " (" + text + ") ";
			this.labelComplianceUnit.Text = " " + text;
		}

		public void SetSize(TitanControlSize size)
		{
			// Both panels are detached first so that only one layout is ever attached after this
			// call. Removing a panel that is not attached has no effect.
			base.Controls.Remove(this.tableLayoutPanel1);
			base.Controls.Remove(this.tableLayoutPanel2);
			switch (size)
			{
			// The large layout puts the units inside the captions. The medium layout uses short
			// captions and a separate unit column.
			case TitanControlSize.Large:
				// The large layout is 450 by 63 pixels and the medium layout is 300 by 30. Each
				// sets the control's own size, and the docked panel then fills it.
				base.Size = new Size(450, 63);
				base.Controls.Add(this.tableLayoutPanel1);
				return;
			case TitanControlSize.Medium:
				base.Size = new Size(300, 30);
				base.Controls.Add(this.tableLayoutPanel2);
				return;
			// Any other size leaves neither panel attached and keeps the current size, so the
			// control shows nothing.
			default:
				return;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never creates components, so it can be null here.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates every label and both panels, applies resource values to each, and places the
		/// large labels in tableLayoutPanel1 and the medium ones in tableLayoutPanel2. Both panels
		/// are added to the control, and the constructor's SetSize call then removes one of them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TympTextFieldMenieres));
			this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
			this.labelPressure = new ZALNERO.Common.UI.Label();
			this.labelPresPnt1Value = new ZALNERO.Common.UI.Label();
			this.labelPresPnt2Value = new ZALNERO.Common.UI.Label();
			this.labelCompliance = new ZALNERO.Common.UI.Label();
			this.labelCompPnt1Value = new ZALNERO.Common.UI.Label();
			this.labelCompPnt2Value = new ZALNERO.Common.UI.Label();
			this.labelPresDiff = new ZALNERO.Common.UI.Label();
			this.labelCompDiff = new ZALNERO.Common.UI.Label();
			this.labelPresDiffValue = new ZALNERO.Common.UI.Label();
			this.labelCompDiffValue = new ZALNERO.Common.UI.Label();
			this.labelCompDiffS = new ZALNERO.Common.UI.Label();
			this.labelPresDiffS = new ZALNERO.Common.UI.Label();
			this.labelPressureS = new ZALNERO.Common.UI.Label();
			this.labelComplianceS = new ZALNERO.Common.UI.Label();
			this.labelCompPnt2ValueS = new ZALNERO.Common.UI.Label();
			this.labelPresPnt2ValueS = new ZALNERO.Common.UI.Label();
			this.labelPresPnt1ValueS = new ZALNERO.Common.UI.Label();
			this.labelCompDiffValueS = new ZALNERO.Common.UI.Label();
			this.labelPresDiffValueS = new ZALNERO.Common.UI.Label();
			this.labelComplianceUnit = new ZALNERO.Common.UI.Label();
			this.labelPressureUnit = new ZALNERO.Common.UI.Label();
			this.labelCompPnt1ValueS = new ZALNERO.Common.UI.Label();
			this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			base.SuspendLayout();
			// tableLayoutPanel1
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.labelPressure, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelPresPnt1Value, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelPresPnt2Value, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelCompliance, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelCompPnt1Value, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelCompPnt2Value, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelPresDiff, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelCompDiff, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelPresDiffValue, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelCompDiffValue, 4, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// labelPressure
			this.labelPressure.AutoEllipsis = true;
			this.labelPressure.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPressure.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPressure.BorderWidth = 1f;
			resources.ApplyResources(this.labelPressure, "labelPressure");
			this.labelPressure.ForeColor = Color.Black;
			this.labelPressure.Name = "labelPressure";
			this.labelPressure.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelPressure.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPressure.RoundCorners = Corners.TopLeft;
			this.labelPressure.SubIndicatorItem01 = true;
			this.labelPressure.SubText = "";
			this.labelPressure.SubTextColor = Color.DarkGray;
			// labelPresPnt1Value
			this.labelPresPnt1Value.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPresPnt1Value.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPresPnt1Value.BorderWidth = 1f;
			resources.ApplyResources(this.labelPresPnt1Value, "labelPresPnt1Value");
			this.labelPresPnt1Value.ForeColor = Color.FromArgb(0, 87, 154);
			this.labelPresPnt1Value.Name = "labelPresPnt1Value";
			this.labelPresPnt1Value.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelPresPnt1Value.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPresPnt1Value.SubIndicatorItem01 = true;
			this.labelPresPnt1Value.SubText = "";
			this.labelPresPnt1Value.SubTextColor = Color.DarkGray;
			// labelPresPnt2Value
			this.labelPresPnt2Value.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPresPnt2Value.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPresPnt2Value.BorderWidth = 1f;
			resources.ApplyResources(this.labelPresPnt2Value, "labelPresPnt2Value");
			this.labelPresPnt2Value.ForeColor = Color.FromArgb(0, 87, 154);
			this.labelPresPnt2Value.Name = "labelPresPnt2Value";
			this.labelPresPnt2Value.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelPresPnt2Value.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPresPnt2Value.SubIndicatorItem01 = true;
			this.labelPresPnt2Value.SubText = "";
			this.labelPresPnt2Value.SubTextColor = Color.DarkGray;
			// labelCompliance
			this.labelCompliance.AutoEllipsis = true;
			this.labelCompliance.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompliance.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompliance.BorderWidth = 1f;
			resources.ApplyResources(this.labelCompliance, "labelCompliance");
			this.labelCompliance.ForeColor = Color.Black;
			this.labelCompliance.Name = "labelCompliance";
			this.labelCompliance.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelCompliance.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompliance.RoundCorners = Corners.BottomLeft;
			this.labelCompliance.SubIndicatorItem01 = true;
			this.labelCompliance.SubText = "";
			this.labelCompliance.SubTextColor = Color.DarkGray;
			// labelCompPnt1Value
			this.labelCompPnt1Value.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompPnt1Value.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompPnt1Value.BorderWidth = 1f;
			resources.ApplyResources(this.labelCompPnt1Value, "labelCompPnt1Value");
			this.labelCompPnt1Value.ForeColor = Color.FromArgb(0, 87, 154);
			this.labelCompPnt1Value.Name = "labelCompPnt1Value";
			this.labelCompPnt1Value.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelCompPnt1Value.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompPnt1Value.SubIndicatorItem01 = true;
			this.labelCompPnt1Value.SubText = "";
			this.labelCompPnt1Value.SubTextColor = Color.DarkGray;
			// labelCompPnt2Value
			this.labelCompPnt2Value.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompPnt2Value.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompPnt2Value.BorderWidth = 1f;
			resources.ApplyResources(this.labelCompPnt2Value, "labelCompPnt2Value");
			this.labelCompPnt2Value.ForeColor = Color.FromArgb(0, 87, 154);
			this.labelCompPnt2Value.Name = "labelCompPnt2Value";
			this.labelCompPnt2Value.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelCompPnt2Value.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompPnt2Value.SubIndicatorItem01 = true;
			this.labelCompPnt2Value.SubText = "";
			this.labelCompPnt2Value.SubTextColor = Color.DarkGray;
			// labelPresDiff
			this.labelPresDiff.AutoEllipsis = true;
			this.labelPresDiff.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPresDiff.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPresDiff.BorderWidth = 1f;
			resources.ApplyResources(this.labelPresDiff, "labelPresDiff");
			this.labelPresDiff.ForeColor = Color.Black;
			this.labelPresDiff.Name = "labelPresDiff";
			this.labelPresDiff.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelPresDiff.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPresDiff.SubIndicatorItem01 = true;
			this.labelPresDiff.SubText = "";
			this.labelPresDiff.SubTextColor = Color.DarkGray;
			// labelCompDiff
			this.labelCompDiff.AutoEllipsis = true;
			this.labelCompDiff.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompDiff.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompDiff.BorderWidth = 1f;
			resources.ApplyResources(this.labelCompDiff, "labelCompDiff");
			this.labelCompDiff.ForeColor = Color.Black;
			this.labelCompDiff.Name = "labelCompDiff";
			this.labelCompDiff.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelCompDiff.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompDiff.SubIndicatorItem01 = true;
			this.labelCompDiff.SubText = "";
			this.labelCompDiff.SubTextColor = Color.DarkGray;
			// labelPresDiffValue
			this.labelPresDiffValue.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPresDiffValue.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPresDiffValue.BorderWidth = 1f;
			resources.ApplyResources(this.labelPresDiffValue, "labelPresDiffValue");
			this.labelPresDiffValue.ForeColor = Color.FromArgb(0, 87, 154);
			this.labelPresDiffValue.Name = "labelPresDiffValue";
			this.labelPresDiffValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelPresDiffValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPresDiffValue.RoundCorners = Corners.TopRight;
			this.labelPresDiffValue.SubIndicatorItem01 = true;
			this.labelPresDiffValue.SubText = "";
			this.labelPresDiffValue.SubTextColor = Color.DarkGray;
			// labelCompDiffValue
			this.labelCompDiffValue.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompDiffValue.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompDiffValue.BorderWidth = 1f;
			resources.ApplyResources(this.labelCompDiffValue, "labelCompDiffValue");
			this.labelCompDiffValue.ForeColor = Color.FromArgb(0, 87, 154);
			this.labelCompDiffValue.Name = "labelCompDiffValue";
			this.labelCompDiffValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelCompDiffValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompDiffValue.RoundCorners = Corners.BottomRight;
			this.labelCompDiffValue.SubIndicatorItem01 = true;
			this.labelCompDiffValue.SubText = "";
			this.labelCompDiffValue.SubTextColor = Color.DarkGray;
			// labelCompDiffS
			resources.ApplyResources(this.labelCompDiffS, "labelCompDiffS");
			this.labelCompDiffS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompDiffS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompDiffS.BorderWidth = 1f;
			this.labelCompDiffS.ForeColor = Color.Black;
			this.labelCompDiffS.Name = "labelCompDiffS";
			this.labelCompDiffS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelCompDiffS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompDiffS.SubIndicatorItem01 = true;
			this.labelCompDiffS.SubText = "";
			this.labelCompDiffS.SubTextColor = Color.DarkGray;
			// labelPresDiffS
			resources.ApplyResources(this.labelPresDiffS, "labelPresDiffS");
			this.labelPresDiffS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPresDiffS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPresDiffS.BorderWidth = 1f;
			this.labelPresDiffS.ForeColor = Color.Black;
			this.labelPresDiffS.Name = "labelPresDiffS";
			this.labelPresDiffS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelPresDiffS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPresDiffS.SubIndicatorItem01 = true;
			this.labelPresDiffS.SubText = "";
			this.labelPresDiffS.SubTextColor = Color.DarkGray;
			// labelPressureS
			resources.ApplyResources(this.labelPressureS, "labelPressureS");
			this.labelPressureS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPressureS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPressureS.BorderWidth = 1f;
			this.labelPressureS.ForeColor = Color.Black;
			this.labelPressureS.Name = "labelPressureS";
			this.labelPressureS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelPressureS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPressureS.RoundCorners = Corners.TopLeft;
			this.labelPressureS.SubIndicatorItem01 = true;
			this.labelPressureS.SubText = "";
			this.labelPressureS.SubTextColor = Color.DarkGray;
			// labelComplianceS
			resources.ApplyResources(this.labelComplianceS, "labelComplianceS");
			this.labelComplianceS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelComplianceS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelComplianceS.BorderWidth = 1f;
			this.labelComplianceS.ForeColor = Color.Black;
			this.labelComplianceS.Name = "labelComplianceS";
			this.labelComplianceS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelComplianceS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelComplianceS.RoundCorners = Corners.BottomLeft;
			this.labelComplianceS.SubIndicatorItem01 = true;
			this.labelComplianceS.SubText = "";
			this.labelComplianceS.SubTextColor = Color.DarkGray;
			// labelCompPnt2ValueS
			resources.ApplyResources(this.labelCompPnt2ValueS, "labelCompPnt2ValueS");
			this.labelCompPnt2ValueS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompPnt2ValueS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompPnt2ValueS.BorderWidth = 1f;
			this.labelCompPnt2ValueS.ForeColor = Color.Black;
			this.labelCompPnt2ValueS.Name = "labelCompPnt2ValueS";
			this.labelCompPnt2ValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelCompPnt2ValueS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompPnt2ValueS.SubIndicatorItem01 = true;
			this.labelCompPnt2ValueS.SubText = "";
			this.labelCompPnt2ValueS.SubTextColor = Color.DarkGray;
			// labelPresPnt2ValueS
			resources.ApplyResources(this.labelPresPnt2ValueS, "labelPresPnt2ValueS");
			this.labelPresPnt2ValueS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPresPnt2ValueS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPresPnt2ValueS.BorderWidth = 1f;
			this.labelPresPnt2ValueS.ForeColor = Color.Black;
			this.labelPresPnt2ValueS.Name = "labelPresPnt2ValueS";
			this.labelPresPnt2ValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelPresPnt2ValueS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPresPnt2ValueS.SubIndicatorItem01 = true;
			this.labelPresPnt2ValueS.SubText = "";
			this.labelPresPnt2ValueS.SubTextColor = Color.DarkGray;
			// labelPresPnt1ValueS
			resources.ApplyResources(this.labelPresPnt1ValueS, "labelPresPnt1ValueS");
			this.labelPresPnt1ValueS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPresPnt1ValueS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPresPnt1ValueS.BorderWidth = 1f;
			this.labelPresPnt1ValueS.ForeColor = Color.FromArgb(0, 89, 154);
			this.labelPresPnt1ValueS.Name = "labelPresPnt1ValueS";
			this.labelPresPnt1ValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelPresPnt1ValueS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPresPnt1ValueS.SubIndicatorItem01 = true;
			this.labelPresPnt1ValueS.SubText = "";
			this.labelPresPnt1ValueS.SubTextColor = Color.DarkGray;
			// labelCompDiffValueS
			resources.ApplyResources(this.labelCompDiffValueS, "labelCompDiffValueS");
			this.labelCompDiffValueS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompDiffValueS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompDiffValueS.BorderWidth = 1f;
			this.labelCompDiffValueS.ForeColor = Color.FromArgb(0, 89, 154);
			this.labelCompDiffValueS.Name = "labelCompDiffValueS";
			this.labelCompDiffValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelCompDiffValueS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompDiffValueS.SubIndicatorItem01 = true;
			this.labelCompDiffValueS.SubText = "";
			this.labelCompDiffValueS.SubTextColor = Color.DarkGray;
			// labelPresDiffValueS
			resources.ApplyResources(this.labelPresDiffValueS, "labelPresDiffValueS");
			this.labelPresDiffValueS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPresDiffValueS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPresDiffValueS.BorderWidth = 1f;
			this.labelPresDiffValueS.ForeColor = Color.FromArgb(0, 89, 154);
			this.labelPresDiffValueS.Name = "labelPresDiffValueS";
			this.labelPresDiffValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelPresDiffValueS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPresDiffValueS.SubIndicatorItem01 = true;
			this.labelPresDiffValueS.SubText = "";
			this.labelPresDiffValueS.SubTextColor = Color.DarkGray;
			// labelComplianceUnit
			resources.ApplyResources(this.labelComplianceUnit, "labelComplianceUnit");
			this.labelComplianceUnit.BackColor = Color.FromArgb(230, 241, 244);
			this.labelComplianceUnit.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelComplianceUnit.BorderWidth = 1f;
			this.labelComplianceUnit.ForeColor = Color.Black;
			this.labelComplianceUnit.Name = "labelComplianceUnit";
			this.labelComplianceUnit.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelComplianceUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelComplianceUnit.RoundCorners = Corners.BottomRight;
			this.labelComplianceUnit.SubIndicatorItem01 = true;
			this.labelComplianceUnit.SubText = "";
			this.labelComplianceUnit.SubTextColor = Color.DarkGray;
			// labelPressureUnit
			resources.ApplyResources(this.labelPressureUnit, "labelPressureUnit");
			this.labelPressureUnit.BackColor = Color.FromArgb(230, 241, 244);
			this.labelPressureUnit.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPressureUnit.BorderWidth = 1f;
			this.labelPressureUnit.ForeColor = Color.Black;
			this.labelPressureUnit.Name = "labelPressureUnit";
			this.labelPressureUnit.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
			this.labelPressureUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPressureUnit.RoundCorners = Corners.TopRight;
			this.labelPressureUnit.SubIndicatorItem01 = true;
			this.labelPressureUnit.SubText = "";
			this.labelPressureUnit.SubTextColor = Color.DarkGray;
			// labelCompPnt1ValueS
			resources.ApplyResources(this.labelCompPnt1ValueS, "labelCompPnt1ValueS");
			this.labelCompPnt1ValueS.BackColor = Color.FromArgb(230, 241, 244);
			this.labelCompPnt1ValueS.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompPnt1ValueS.BorderWidth = 1f;
			this.labelCompPnt1ValueS.ForeColor = Color.FromArgb(0, 89, 154);
			this.labelCompPnt1ValueS.Name = "labelCompPnt1ValueS";
			this.labelCompPnt1ValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
			this.labelCompPnt1ValueS.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompPnt1ValueS.SubIndicatorItem01 = true;
			this.labelCompPnt1ValueS.SubText = "";
			this.labelCompPnt1ValueS.SubTextColor = Color.DarkGray;
			// tableLayoutPanel2
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.labelCompPnt1ValueS, 2, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelPressureUnit, 6, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelComplianceUnit, 6, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelPresDiffValueS, 5, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelCompDiffValueS, 5, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelPresPnt1ValueS, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelPresPnt2ValueS, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelCompPnt2ValueS, 3, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelComplianceS, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelPressureS, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelPresDiffS, 4, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelCompDiffS, 4, 1);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// TympTextFieldMenieres
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			base.Controls.Add(this.tableLayoutPanel2);
			base.Controls.Add(this.tableLayoutPanel1);
			base.Name = "TympTextFieldMenieres";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
