/*
 * Draws a spinning busy ring of spokes. A timer moves the brightest spoke one place per tick, and
 * OnPaint redraws every spoke with an alpha that fades with its distance behind that spoke. The
 * geometry setters clamp their values and repaint, and OnPaint scales the ring down so it fits a
 * small control. The same OnPaint draws the optional text over the ring. The timer runs only while
 * Active is true and is disposed with the control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A busy indicator: a ring of spokes between <see cref="InnerCircleRadius"/> and
    /// <see cref="OuterCircleRadius"/> whose bright spoke turns while <see cref="Active"/> is set.
    /// With <see cref="ShowText"/> it writes <see cref="ProgressValue"/> (percent) in the middle,
    /// or its <see cref="Control.Text"/> when that is set.
    /// </summary>
    public class ProgressIndicator : Control
    {
        /// <summary>
        /// Each tick moves the lead spoke by one, so with the default 12 spokes a full turn takes
        /// 12 × 80 = 960 ms.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 80 };
        private bool active;
        private int innerCircleRadius = 8;
        private int outerCircleRadius = 12;
        private int numberSpoke = 12;
        private bool showText;
        private int progressValue;
        /// <summary>
        /// This is the index of the brightest spoke. The tick keeps it in 0 to numberSpoke − 1, but
        /// if NumberSpoke is lowered it can stay above the new count until the next tick.
        /// </summary>
        private int leadSpoke;

        public ProgressIndicator()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            ForeColor = Colors.BackgroundColorDark;
            Size = new Size(80, 80);
            timer.Tick += (sender, e) =>
            {
                // The modulo wraps the lead spoke back to 0 after the last spoke. The Math.Max
                // keeps the divisor at 1 or more.
                leadSpoke = (leadSpoke + 1) % Math.Max(1, numberSpoke);
                Invalidate();
            };
        }

        /// <summary>
        /// Whether the spokes turn.
        /// </summary>
        public bool Active
        {
            get
            {
                return active;
            }

            set
            {
                active = value;
                // The timer runs only while active, so an idle indicator gets no tick repaints and
                // leadSpoke stays where it stopped.
                timer.Enabled = value;
                Invalidate();
            }
        }

        public int InnerCircleRadius
        {
            get { return innerCircleRadius; }
            // A negative radius is stored as 0.
            set { innerCircleRadius = Math.Max(0, value); Invalidate(); }
        }

        public int OuterCircleRadius
        {
            get { return outerCircleRadius; }
            set { outerCircleRadius = Math.Max(0, value); Invalidate(); }
        }

        /// <summary>
        /// The number of spokes in the ring.
        /// </summary>
        public int NumberSpoke
        {
            get { return numberSpoke; }
            // Keeping the count at 1 or more keeps the divisions by numberSpoke in OnPaint and in
            // the tick from dividing by zero.
            set { numberSpoke = Math.Max(1, value); Invalidate(); }
        }

        /// <summary>
        /// Whether the text (or the percentage) is written in the middle.
        /// </summary>
        public bool ShowText
        {
            get { return showText; }
            set { showText = value; Invalidate(); }
        }

        /// <summary>
        /// The progress in percent, written in the middle when there is no text.
        /// </summary>
        public int ProgressValue
        {
            get { return progressValue; }
            // Out-of-range values are clamped, so 150 is stored as 100 and −5 as 0.
            set { progressValue = Math.Max(0, Math.Min(100, value)); Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // The text may be drawn in the middle, so a new Text needs a repaint.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var centre = new PointF(Width / 2f, Height / 2f);
            // The ring only shrinks and never grows. On an 80×80 control with outer radius 12, 40
            // / 14 ≈ 2.9 caps at 1. On 20×20, 10 / 14 ≈ 0.71, so the radii 8 and 12 become about
            // 5.7 and 8.6. The +2 leaves a small margin, and Math.Max(1, …) avoids a division by
            // zero.
            float scale = Math.Min(1f, Math.Min(Width, Height) / 2f / Math.Max(1, outerCircleRadius + 2));
            float inner = innerCircleRadius * scale;
            float outer = outerCircleRadius * scale;
            // Each spoke is half as thick as the arc between two spokes at the inner radius, and
            // never thinner than 2. For inner 8 and 12 spokes that is 2π·8 / 12 / 2 ≈ 2.09.
            float thickness = Math.Max(2f, (float)(Math.PI * 2 * inner / numberSpoke / 2));

            for (int spoke = 0; spoke < numberSpoke; spoke++)
            {
                // Subtracting π/2 puts spoke 0 straight up. Screen y grows downward, so rising
                // indices run clockwise.
                double angle = 2 * Math.PI * spoke / numberSpoke - Math.PI / 2;
                // Age is how many steps a spoke lies behind the lead spoke. C# % can return a
                // negative value, so n is added and % applied again: lead 2, spoke 5, n 12 gives
                // −3 % 12 = −3, then (−3 + 12) % 12 = 9.
                int age = ((leadSpoke - spoke) % numberSpoke + numberSpoke) % numberSpoke;
                // While active, the lead spoke has alpha 255 and each step behind loses 215 / n,
                // down to a floor of 40. For n 12 and age 9, 9 × 215 / 12 = 161 in integer maths,
                // so alpha is 94. When inactive every spoke gets 80.
                int alpha = active ? Math.Max(40, 255 - age * 215 / numberSpoke) : 80;
                // A new pen is made for each spoke because its alpha differs, and it is disposed
                // straight after the line is drawn.
                using (var pen = new Pen(Color.FromArgb(alpha, ForeColor), thickness) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                {
                    g.DrawLine(
                        pen,
                        centre.X + (float)(Math.Cos(angle) * inner),
                        centre.Y + (float)(Math.Sin(angle) * inner),
                        centre.X + (float)(Math.Cos(angle) * outer),
                        centre.Y + (float)(Math.Sin(angle) * outer));
                }
            }

            if (showText)
            {
                // Text takes priority. The percentage is shown only when Text is null or empty.
                string text = string.IsNullOrEmpty(Text) ? progressValue + "%" : Text;
                TextRenderer.DrawText(g, text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the timer stops its ticks, so no Invalidate runs on a disposed
                // control.
                timer.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
