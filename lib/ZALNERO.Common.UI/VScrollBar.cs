/*
 * Draws a vertical scroll bar in two steps on each paint: it clears the whole surface to one fixed
 * light colour, then fills the area given by ThumbBounds as a rounded, antialiased gradient. The
 * thumb is left out when there is no room to draw it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A vertical scroll bar drawn in the suite's colours.
    /// </summary>
    public class VScrollBar : ScrollBarBase
    {
        private PaintTypes paintType = PaintTypes.Gradient;

        /// <summary>
        /// The ways the scroll bar draws its thumb.
        /// </summary>
        public enum PaintTypes
        {
            Gradient,
        }

        public VScrollBar()
        {
            Width = SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// How the thumb is drawn.
        /// </summary>
        public PaintTypes PaintType
        {
            get { return paintType; }
            set { paintType = value; Invalidate(); }
        }

        protected override bool Vertical => true;

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.FromArgb(230, 241, 244));
            // Shrinking the thumb by 2 px on the left and right and 1 px on the top and bottom
            // leaves a margin around it, so a 17 by 40 thumb becomes 13 by 38.
            Rectangle thumb = Rectangle.Inflate(ThumbBounds, -2, -1);
            // A thumb 4 px wide or less, or 2 px tall or less, shrinks to nothing, and painting
            // stops after the background.
            if (thumb.Width <= 0 || thumb.Height <= 0)
            {
                return;
            }

            Color dark = Enabled ? Colors.BackgroundColorDark : SystemColors.ControlDark;
            using (GraphicsPath path = Shapes.GetRectanglePath(thumb, Corners.All, 4))
            using (var brush = new LinearGradientBrush(thumb, ControlPaint.Light(dark, 0.8f), dark, LinearGradientMode.Horizontal))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPath(brush, path);
            }
        }
    }
}
