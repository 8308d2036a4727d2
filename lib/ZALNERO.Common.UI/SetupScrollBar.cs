using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The horizontal value slider of the setup pages: a thin track with a thumb that is dragged,
    /// clicked (by <see cref="ScrollBarBase.LargeChange"/>) or moved with the arrow keys (by
    /// <see cref="ScrollBarBase.SmallChange"/>).
    /// </summary>
    public class SetupScrollBar : ScrollBarBase
    {
        private const int ThumbWidth = 11;

        public SetupScrollBar()
        {
            Size = new Size(150, 20);
            TabStop = true;
        }

        protected override bool Vertical => false;

        protected override int DefaultThumbLength(int trackLength)
        {
            return ThumbWidth;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int middle = Height / 2;
            using (var pen = new Pen(Enabled ? ForeColor : SystemColors.ControlDark, 2f))
            {
                g.DrawLine(pen, ThumbWidth / 2, middle, Width - ThumbWidth / 2, middle);
            }

            Rectangle thumb = ThumbBounds;
            thumb.Inflate(0, -2);
            Shapes.DrawRectangle(g, thumb, Corners.All, 3, Enabled ? Colors.BackgroundColorDark : SystemColors.ControlDark);
            if (Focused && ShowFocusCues)
            {
                ControlPaint.DrawFocusRectangle(g, ClientRectangle);
            }
        }
    }
}
