/*
 * Draws a gauge of a signed value: a rounded track, a coloured bar from the position of 0 to that
 * of Value, a line at 0, optional tick marks and the number. PositionOf maps values linearly onto
 * the track, and both bar ends are clamped into Minimum..Maximum first. Setters only store and
 * invalidate, so the range is checked when painting.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// Shows how far a pressure has drifted: a bar from the middle of the scale (0) towards
    /// <see cref="Value"/>, green near the middle, red near the ends, with the value written in
    /// it.
    /// </summary>
    public class LeakMeter : Control
    {
        private int minimum = -50;
        private int maximum = 50;
        private int value;
        private int largeChange;

        public LeakMeter()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            Size = new Size(150, 32);
        }

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; Invalidate(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; Invalidate(); }
        }

        /// <summary>
        /// The drift shown; a value beyond the scale fills the bar to that end.
        /// </summary>
        public int Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        /// <summary>
        /// The spacing of the scale marks; 0 draws none.
        /// </summary>
        public int LargeChange
        {
            get { return largeChange; }
            set { largeChange = Math.Max(0, value); Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The middle half of the height, 2 px in from the left: the default 150×32 gives (2,
            // 8, 145, 16).
            var scale = new Rectangle(2, Height / 4, Width - 5, Height / 2);
            // A collapsed track or an empty or reversed range draws nothing, which also keeps
            // PositionOf from dividing by zero.
            if (scale.Width <= 0 || scale.Height <= 0 || maximum <= minimum)
            {
                return;
            }

            Shapes.DrawRectangle(g, scale, Corners.All, 3, Color.FromArgb(90, 0, 0, 0));

            int zero = PositionOf(Math.Max(minimum, Math.Min(maximum, 0)), scale);
            int end = PositionOf(Math.Max(minimum, Math.Min(maximum, value)), scale);
            // How far Value reaches toward the end on its own side: 30 of Maximum 50 gives 0.6,
            // -45 of Minimum -50 gives 0.9. A side with no room counts as full.
            float share = value >= 0 ? (maximum > 0 ? (float)value / maximum : 1f) : (minimum < 0 ? (float)value / minimum : 1f);
            // Green below 0.5, amber below 0.8, else red; a value past the end exceeds 1 and is
            // red.
            Color bar = share < 0.5f ? Color.FromArgb(90, 190, 60) : share < 0.8f ? Color.FromArgb(240, 190, 40) : Color.FromArgb(220, 50, 40);
            var barArea = Rectangle.FromLTRB(Math.Min(zero, end), scale.Top + 2, Math.Max(zero, end), scale.Bottom - 2);
            if (barArea.Width > 0)
            {
                using (var brush = new SolidBrush(Enabled ? bar : SystemColors.ControlDark))
                {
                    g.FillRectangle(brush, barArea);
                }
            }

            using (var pen = new Pen(ForeColor))
            {
                g.DrawLine(pen, zero, scale.Top, zero, scale.Bottom);
                // Marks are drawn only if there is at most one per 3 pixels. Range 100 on a 145 px
                // track allows 48 intervals, so LargeChange 10 draws and 1 does not. Marks count
                // from Minimum, not from 0.
                if (largeChange > 0 && (maximum - minimum) / largeChange <= scale.Width / 3)
                {
                    for (int mark = minimum; mark <= maximum; mark += largeChange)
                    {
                        int x = PositionOf(mark, scale);
                        g.DrawLine(pen, x, scale.Bottom, x, scale.Bottom + 3);
                    }
                }
            }

            TextRenderer.DrawText(g, value.ToString(), Font, scale, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        private int PositionOf(int scaleValue, Rectangle scale)
        {
            // The long cast keeps the product from overflowing int. With -50..50 and width 145, 0
            // maps to 2 + 50×145/100 = 74.
            return scale.Left + (int)((long)(scaleValue - minimum) * scale.Width / (maximum - minimum));
        }
    }
}
