/*
 * Formats stored measurement values into four labels, set in two rows around the control's
 * horizontal center, and paints the visible ones onto a Graphics for printing. SetTympValues,
 * SetMenieresValues and SetTympTerminoligy only store state. The label texts are rebuilt by
 * ResizeFields, which runs on Resize, on Reset and at the start of every DrawLabels call, so
 * printing always uses the latest values. The private text properties pick their content by
 * TympLabelView (Menieres pairs or the normal volume, pressure, compliance and gradient set). They
 * show "-" while labelStatus is Empty, and use short captions and fewer decimals as the control
 * narrows.
 */
using System;
using System.Drawing;
using System.Globalization;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestEnums;
using ImpCommon.Properties;
using System.Windows.Forms;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    public partial class PrintUIWBTympLabels : UserControl
    {
        /// <summary>
        /// Filled together by SetTympValues. When validVolume is false and the volume is not NaN,
        /// reading VolumeValue overwrites the pressure, compliance and gradient fields here with
        /// NaN.
        /// </summary>
        private bool validVolume;
        private double volumeValue;
        private double pressureValue;
        private double complianceValue;
        private double volumeGradientValue;
        private double pressureGradientValue;
        double percentageGradient;
        /// <summary>
        /// bool flag is true indicates that compliance values are shown in ml, otherwise in mmho
        /// </summary>
        public bool ComplianceInMl { get; set; } = true;

        /// <summary>
        /// Caption pair for the lower-left label; SetTympTerminoligy swaps it to the admittance
        /// captions.
        /// </summary>
        private string complianceTerm = Resources.StringCompliance;
        private string complianceTermShort = Resources.StringComplianceShort;
        /// <summary>
        /// Written and read only inside GradientUnit, which recomputes it on every read.
        /// </summary>
        private string gradientUnit;

        /// <summary>
        /// Filled by SetMenieresValues and read only in Menieres view. pDiff and cDiff are computed
        /// when the values are stored, not when the text is built.
        /// </summary>
        private double pressure1;
        private double pressure2;
        private double compliance1;
        private double compliance2;
        private double pDiff;
        private double cDiff;
        /// <summary>
        /// With the default None, no gradient branch matches, so the lower-right label shows its
        /// caption with an empty value followed by the compliance unit.
        /// </summary>
        private Gradient gradientType = Gradient.None;

        private EnumTympLabelView tympLabelView;
        /// <summary>
        /// While Empty, every text shows "-" in place of a value. Either value setter sets it to
        /// Values, and only Reset sets it back to Empty.
        /// </summary>
        private EnumLabelStatus labelStatus;

        /// <summary>
        /// Below this width, short captions are used.
        /// </summary>
        private const int WidthChange = 180;
        /// <summary>
        /// Above this width, volume and two-decimal values get two decimals; otherwise they get
        /// one.
        /// </summary>
        private const int LargeText = 140;

        public PrintUIWBTympLabels()
        {
            InitializeComponent();

            // Starting Empty makes the first layout show "-" for every value.
            labelStatus = EnumLabelStatus.Empty;
            // Set through the property so that the lower row's visibility matches the view from
            // the start.
            TympLabelView = EnumTympLabelView.Normal;

            // The Resize handler is attached only after this, so ResizeFields is called directly
            // for the first layout.
            Height = 60;
            ResizeFields(null, null);

            // Attach to resize event
            Resize += ResizeFields;
        }

        public void DrawLabels(Graphics content, Rectangle bounds)
        {
            // Rebuilt first because the value and terminology setters never touch the labels;
            // without this, printing could show stale texts.
            ResizeFields(null, null);

            // Draw labels (translate location of Graphics to get it at right position so we can keep relative location of labels)
            foreach (ZALNERO.Common.UI.Label label in Controls)
            {
                // Hidden labels, such as the lower row in Reduced view, are skipped.
                if (label.Visible)
                {
                    // Label coordinates are relative to this control, so they are shifted by this
                    // control's Location and then by bounds.Location. Example: a label at (10, 3)
                    // in a control at (0, 50), with bounds at (20, 30), prints at (30, 83).
                    Point p = label.Location;
                    p.Offset(Location);                 // We are a subgraph so offset to same location
                    p.Offset(bounds.Location);          // The graph (us) is offsetted relative to page so do same for labels

                    Shapes.DrawText(content, new Rectangle(p, label.Size), label.Text, label.Font, label.TextAlign, label.ForeColor, System.Drawing.Text.HotkeyPrefix.Show, true);
                }
            }
        }

        public EnumTympLabelView TympLabelView
        {
            get
            {
                return tympLabelView;
            }
            set
            {
                tympLabelView = value;

                // Only Reduced hides the lower row. Changing the view does not rebuild the texts;
                // that happens at the next ResizeFields.
                if (tympLabelView == EnumTympLabelView.Reduced)
                {
                    labelLowRight.Visible = labelLowLeft.Visible = false;
                }
                else
                {
                    labelLowRight.Visible = labelLowLeft.Visible = true;
                }
            }
        }

        /// <summary>
        /// We have just resized and must update our label locations
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void ResizeFields(object sender, EventArgs e)
        {
            // Order matters here: UpLeftLabelText may read VolumeValue, which can set the
            // pressure, compliance and gradient values to NaN. The three texts built after it then
            // show "-" for those values in the same pass.
            labelUpLeft.Text = UpLeftLabelText;
            labelUpRight.Text = UpRightLabelText;

            labelLowLeft.Text = LowLeftLabelText;
            labelLowRight.Text = LowRightLabelText;

            // The left labels are right-aligned on the center. Each starts its measured text width
            // left of center, plus a 10-pixel border, while the right labels start 10 pixels past
            // center. Example: Width 300 gives a center of 150; an upper-left text measuring 120
            // wide starts at 40, and both right labels start at 160.
            int NameBorderWidth = 10;

            int fromCenter = Width / 2;

            // Reading Handle creates the window handle if none exists yet, so measuring also works
            // before the control is shown. The measured text width is used, not the label's own
            // Width.
            Graphics g = Graphics.FromHwnd(Handle);
            float leftLengthLeft = g.MeasureString(labelUpLeft.Text, this.labelUpLeft.Font).Width;
            float leftLengthRight = g.MeasureString(labelLowLeft.Text, this.labelLowLeft.Font).Width;
            g.Dispose();
            int leftLocationleft = fromCenter - (int)leftLengthLeft + NameBorderWidth;
            int leftLocationRight = fromCenter - (int)leftLengthRight + NameBorderWidth;

            // The two rows sit at Y 3 and 20, a fixed 17-pixel step regardless of Height.
            labelUpLeft.Location = new Point(leftLocationleft, 3);
            labelLowLeft.Location = new Point(leftLocationRight, 3 + 17);
            labelUpRight.Location = new Point(fromCenter + NameBorderWidth, 3);
            labelLowRight.Location = new Point(fromCenter + NameBorderWidth, 3 + 17);
        }

        /// <summary>
        /// Only stores the values and marks them present; the texts change at the next Resize or
        /// DrawLabels. A false validvolume with a non-NaN volume makes the next text build blank
        /// the other values.
        /// </summary>
        public void SetTympValues(double volume, double pressure, double compl, double pressuregradient, double volumegradient, bool validvolume, Gradient gradienttype, double percentagegradient)
        {
            volumeValue = volume;
            validVolume = validvolume;
            pressureValue = pressure;
            complianceValue = compl;
            pressureGradientValue = pressuregradient;
            volumeGradientValue = volumegradient;
            labelStatus = EnumLabelStatus.Values;
            gradientType = gradienttype;
            percentageGradient = percentagegradient;
        }

        /// <summary>
        /// Any term other than Compliance selects the admittance captions. Like the value setters,
        /// this does not refresh the labels.
        /// </summary>
        public void SetTympTerminoligy(TympViewTerm viewTerm)
        {
            if (viewTerm == TympViewTerm.Compliance)
            {
                complianceTerm = Resources.StringCompliance;
                complianceTermShort = Resources.StringComplianceShort;
            }
            else
            {
                complianceTerm = Resources.StringAdmittance;
                complianceTermShort = Resources.StringAdmittanceShort;
            }
        }

        /// <summary>
        /// Each difference is second minus first: press1 -50 and press2 20 give a pDiff of 70. This
        /// shares labelStatus with SetTympValues, so either call reveals both sets of stored
        /// values.
        /// </summary>
        public void SetMenieresValues(double press1, double compl1, double press2, double compl2)
        {
            pressure1 = press1;
            pressure2 = press2;
            compliance1 = compl1;
            compliance2 = compl2;
            pDiff = press2 - press1;
            cDiff = compl2 - compl1;
            labelStatus = EnumLabelStatus.Values;
        }

        /// <summary>
        /// Reset is the only member that refreshes the labels at once. Stored values are kept but
        /// shown as "-" until a setter marks them present again.
        /// </summary>
        public void Reset()
        {
            labelStatus = EnumLabelStatus.Empty;
            ResizeFields(null, null);
        }

        private string UpLeftLabelText
        {
            get
            {
                string ret;
                if (tympLabelView == EnumTympLabelView.Menieres)
                {
                    // Menieres view shows both pressures as whole numbers separated by a space.
                    // The ": " caption suffix plus the separating " " leaves two spaces after
                    // every colon, e.g. caption ":  -20 35".
                    string vol_str = ((Width < WidthChange) ? Resources.StringPressureShort : Resources.StringPressure) + ": ";
                    string press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : IntValue(pressure1) + " " + IntValue(pressure2);
                    ret = vol_str + " " + press_str;
                }
                else
                {
                    string vol_str = ((Width < WidthChange) ? Resources.StringVolumeShort : Resources.StringVolume) + ": ";
                    // Normal view shows volume followed by its unit; while Empty, this reads
                    // caption ":  - " and then the ml unit text.
                    string press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : VolumeValue;
                    ret = vol_str + " " + press_str + " " + VolumeUnit;
                }
                return ret;
            }
        }

        private string UpRightLabelText
        {
            get
            {
                string ret;
                if (tympLabelView == EnumTympLabelView.Menieres)
                {
                    string vol_str = ((Width < WidthChange) ? Resources.StringPresDiffShort : Resources.PressureDiffLabel) + ": ";
                    // The pressure difference is shown as a whole number.
                    string press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : IntValue(pDiff);
                    ret = vol_str + " " + press_str;
                }
                else
                {
                    string vol_str = ((Width < WidthChange) ? Resources.StringPressureShort : Resources.StringPressure) + ": ";
                    string press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : IntValue(pressureValue);
                    ret = vol_str + " " + press_str + " " + PressureUnit;
                }
                return ret;
            }
        }

        private string LowLeftLabelText
        {
            get
            {
                // Menieres view shows both compliances with one decimal at any width. Normal view
                // uses DecimalValue2 and the unit chosen by ComplianceInMl.
                string vol_str = ((Width < WidthChange) ? complianceTermShort : complianceTerm) + ": ";
                if (tympLabelView == EnumTympLabelView.Menieres)
                {
                    string press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : DecimalValue1(compliance1) + " " + DecimalValue1(compliance2);
                    return vol_str + " " + press_str;
                }
                else
                {
                    string press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : DecimalValue2(complianceValue);
                    return vol_str + " " + press_str + " " + ComplianceUnit;
                }
            }
        }

        private string LowRightLabelText
        {
            get
            {
                string ret;
                if (tympLabelView == EnumTympLabelView.Menieres)
                {
                    string vol_str = ((Width < WidthChange) ? Resources.StringComplianceDiffShort : Resources.ComlianceDiffLabel) + ": ";
                    string press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : DecimalValue2(cDiff);
                    ret = vol_str + " " + press_str;
                }
                else
                {
                    string vol_str = ((Width < WidthChange) ? Resources.StringGradientShort : Resources.StringGradient) + ": ";
                    // The gradient type picks the value shown: Pressure as a whole number,
                    // Compliance from volumeGradientValue, Percentage from percentageGradient; any
                    // other type leaves the value part empty.
                    string press_str = "";
                    if (gradientType == Gradient.Pressure)
                    {
                        press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : IntValue(pressureGradientValue);
                    }
                    if (gradientType == Gradient.Compliance)
                    {
                        press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : DecimalValue2(volumeGradientValue);
                    }
                    if (gradientType == Gradient.Percentage)
                    {
                        press_str = (labelStatus==EnumLabelStatus.Empty) ? "-" : DecimalValue2(percentageGradient);
                    }
                    ret = vol_str + " " + press_str + " " + GradientUnit;
                }
                return ret;
            }
        }


        private string VolumeValue
        {
            get
            {
                // This getter has side effects. A volume flagged invalid but not NaN overwrites
                // compliance, pressure, both gradients and the percentage with NaN, so they print
                // as "-" until SetTympValues stores new values. The volume itself shows as ">"
                // plus its whole-number value; for example, 5.4 gives ">5".
                if (!validVolume && !Double.IsNaN(volumeValue))
                {
                    complianceValue = double.NaN;
                    pressureValue = double.NaN;
                    volumeGradientValue = double.NaN;
                    pressureGradientValue = double.NaN;
                    percentageGradient = Double.NaN;
                    return ">" + volumeValue.ToString("0");
                }
                else
                {
                    // A NaN volume shows "-" whether or not it is flagged valid.
                    if (Double.IsNaN(volumeValue))
                    {
                        return "-";
                    }
                    else
                    {
                        // For example, 0.873 prints as "0.87" when Width is over 140 and as "0.9"
                        // otherwise.
                        return volumeValue.ToString(Width > LargeText ? @"0.00" : @"0.0", CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        private string DecimalValue1(double value)
        {
            if (Double.IsNaN(value))
            {
                return "-";
            }
            else
            {
                // Always one decimal, whatever the width; NaN shows "-".
                return value.ToString(@"0.0", CultureInfo.InvariantCulture);
            }
        }

        private string DecimalValue2(double value)
        {
            if (Double.IsNaN(value))
            {
                return "-";
            }
            else
            {
                // Same width rule as the volume: two decimals above LargeText, one otherwise.
                return value.ToString(Width > LargeText ? @"0.00" : @"0.0", CultureInfo.InvariantCulture);
            }
        }

        private string IntValue(double value)
        {
            if (!Double.IsNaN(value))
            {
                // Rounded to a whole number; for example, -12.6 gives "-13".
                return value.ToString(@"0", CultureInfo.InvariantCulture);
            }
            else
            {
                return "-";
            }
        }

        private string VolumeUnit
        {
            get
            {
                return Resources.StringMl;
            }
        }

        private string PressureUnit
        {
            get
            {
                return Resources.StringDapa;
            }
        }

        private string ComplianceUnit
        {
            get
            {
                // ComplianceInMl defaults to true, which selects the ml unit; false selects mmho.
                if (ComplianceInMl == true)
                {
                    return Resources.StringMl;
                }
                return Resources.StringMmho;
            }
        }

        private string GradientUnit
        {
            get
            {
                // The unit follows gradientType: Compliance and any unlisted type, including None,
                // use ComplianceUnit, and Pressure uses Resources.StringDapa. Percentage has no
                // unit, which leaves a trailing space on the label.
                switch (gradientType)
                {
                    case Gradient.Compliance:
                        {
                            gradientUnit = ComplianceUnit;
                            break;
                        }
                    case Gradient.Pressure:
                        {
                            gradientUnit = Resources.StringDapa;
                            break;
                        }
                    case Gradient.Percentage:
                        {
                            gradientUnit = "";
                            break;
                        }
                    default:
                        {
                            gradientUnit = ComplianceUnit;
                            break;
                        }
                }
                return gradientUnit;
            }
        }
    }
}
