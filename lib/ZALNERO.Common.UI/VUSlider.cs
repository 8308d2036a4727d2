using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A level meter with a slider: the bar shows the measured level
    /// (<see cref="ValueOutput"/>), green up to the limit the user sets with the thumb
    /// (<see cref="ScrollBarBase.Value"/>) and red above it. <see cref="Off"/> greys the bar out.
    /// </summary>
    public class VUSlider : ScrollBarBase
    {
        private const int ThumbHeight = 9;

        private int valueOutput = -30;
        private bool off;

        public VUSlider()
        {
            Minimum = -30;
            Maximum = 30;
            Size = new Size(40, 150);
            TabStop = true;
        }

        /// <summary>
        /// The measured level shown by the bar.
        /// </summary>
        public int ValueOutput
        {
            get { return valueOutput; }
            set { valueOutput = value; Invalidate(); }
        }

        /// <summary>
        /// When set, the bar shows no level.
        /// </summary>
        public bool Off
        {
            get { return off; }
            set { off = value; Invalidate(); }
        }

        protected override bool Vertical => true;

        protected override bool Inverted => true;

        protected override int DefaultThumbLength(int trackLength)
        {
            return ThumbHeight;
        }

        /// <summary>
        /// Up is louder: the thumb runs from <see cref="ScrollBarBase.Maximum"/> at the top to
        /// <see cref="ScrollBarBase.Minimum"/> at the bottom.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int range = Maximum - Minimum;
            var bar = new Rectangle(Width / 4, ThumbHeight / 2, Width / 2, Math.Max(1, Height - ThumbHeight));
            Shapes.DrawRectangle(g, bar, Corners.All, 2, Color.FromArgb(70, 0, 0, 0));

            int limitY = YOf(Value, bar, range);
            if (!off && range > 0)
            {
                int levelY = YOf(Math.Max(Minimum, Math.Min(Maximum, valueOutput)), bar, range);
                var green = Rectangle.FromLTRB(bar.Left + 2, Math.Max(levelY, limitY), bar.Right - 2, bar.Bottom);
                var red = Rectangle.FromLTRB(bar.Left + 2, levelY, bar.Right - 2, limitY);
                using (var brush = new SolidBrush(Enabled ? Color.FromArgb(90, 190, 60) : SystemColors.ControlDark))
                {
                    if (green.Height > 0)
                    {
                        g.FillRectangle(brush, green);
                    }
                }

                using (var brush = new SolidBrush(Enabled ? Color.FromArgb(220, 50, 40) : SystemColors.ControlDark))
                {
                    if (red.Height > 0)
                    {
                        g.FillRectangle(brush, red);
                    }
                }
            }

            var thumb = new Rectangle(2, limitY - ThumbHeight / 2, Width - 5, ThumbHeight);
            Shapes.DrawRectangle(g, thumb, Corners.All, 3, Enabled ? Colors.BackgroundColorDark : SystemColors.ControlDark);
            TextRenderer.DrawText(g, Value.ToString(), Font, thumb, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);

            if (Focused && ShowFocusCues)
            {
                ControlPaint.DrawFocusRectangle(g, ClientRectangle);
            }
        }

        private int YOf(int level, Rectangle bar, int range)
        {
            return range <= 0 ? bar.Bottom : bar.Bottom - (int)((long)(level - Minimum) * bar.Height / range);
        }
    }
}
