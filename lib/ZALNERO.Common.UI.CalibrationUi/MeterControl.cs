/*
 * Draws a value as a horizontal bar between the ordered ends of Minimum and Maximum, with the
 * value as text beneath it. The bar fills from zero to the value, or from the nearer range end
 * when zero lies outside the range. A value outside the range is drawn clamped to the end and
 * colored orange-red instead of lime green. Value may be set from another thread: the field is
 * written at once, and only the repaint is posted to the control's thread.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// Shows a measured value as a bar between <see cref="Minimum"/> and <see cref="Maximum"/>,
    /// drawn from zero (or the nearer end of the range), with the value as text.
    /// </summary>
    public class MeterControl : Control
    {
        private double value;
        private double resolution = 0.1;

        public MeterControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            // Gives a default range of 0 to 1. With equal ends, the paint code skips the fill.
            Maximum = 1;
            Size = new Size(200, 40);
        }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        /// <summary>
        /// The smallest difference shown; the value's text is rounded to it.
        /// </summary>
        public double Resolution
        {
            get { return resolution; }
            set
            {
                resolution = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The shown value; it may be set from any thread.
        /// </summary>
        public double Value
        {
            get { return value; }
            set
            {
                this.value = value;
                if (InvokeRequired)
                {
                    // Before the handle exists nothing is posted; the first paint reads the stored
                    // field anyway.
                    if (IsHandleCreated)
                        BeginInvoke(new MethodInvoker(Invalidate));
                    return;
                }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            // The bar takes the top half of the control but at least 8 pixels, and the text is
            // drawn below it.
            var bar = new Rectangle(0, 0, Width - 1, Math.Max(8, Height / 2));

            using (var background = new SolidBrush(Color.FromArgb(60, 0, 0, 0)))
                graphics.FillRectangle(background, bar);

            double low = Math.Min(Minimum, Maximum);
            double high = Math.Max(Minimum, Maximum);
            if (high > low)
            {
                // Clamps zero into the range: for -10 to 10 the bar starts at 0, and for 5 to 20
                // it starts at 5.
                double origin = Math.Max(low, Math.Min(high, 0));
                double shown = Math.Max(low, Math.Min(high, value));
                int x0 = ToPixel(origin, low, high, bar.Width);
                int x1 = ToPixel(shown, low, high, bar.Width);
                // shown differs from value only when clamping changed it, which marks an
                // out-of-range value in orange-red.
                using (var fill = new SolidBrush(shown == value ? Color.LimeGreen : Color.OrangeRed))
                    graphics.FillRectangle(fill, Math.Min(x0, x1), bar.Top + 1, Math.Abs(x1 - x0) + 1, bar.Height - 1);
                graphics.DrawLine(Pens.Black, x0, bar.Top, x0, bar.Bottom);
            }
            graphics.DrawRectangle(Pens.Black, bar);

            using (var text = new SolidBrush(ForeColor))
                graphics.DrawString(ValueText, Font, text, 0, bar.Bottom + 2);
        }

        private string ValueText
        {
            get
            {
                // Takes the decimals from the resolution. For example, 0.1 gives 1, 0.05 gives the
                // ceiling of 1.3, which is 2, and 5 gives 0 through the lower bound. A resolution
                // of zero or less uses 2.
                int decimals = resolution > 0 ? Math.Max(0, Math.Min(6, (int)Math.Ceiling(-Math.Log10(resolution)))) : 2;
                return value.ToString("F" + decimals, CultureInfo.CurrentCulture);
            }
        }

        private static int ToPixel(double value, double low, double high, int width)
        {
            // Maps a value linearly onto the bar; for example, 0 in -10 to 10 on 200 pixels gives
            // 100. OnPaint calls this only when high is above low.
            return (int)Math.Round((value - low) / (high - low) * width);
        }
    }
}
