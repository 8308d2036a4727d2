using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A panel that can round its corners (<see cref="RoundCorners"/>, <see cref="CornerRadius"/>)
    /// and cast a shadow to the lower right (<see cref="DropShadow"/>).
    /// </summary>
    public class Panel : System.Windows.Forms.Panel
    {
        private const int ShadowDepth = 3;

        private Corners roundCorners = Corners.None;
        private int cornerRadius = 8;
        private bool dropShadow;

        public Panel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The corners drawn rounded.
        /// </summary>
        public Corners RoundCorners
        {
            get { return roundCorners; }
            set { roundCorners = value; Invalidate(); }
        }

        /// <summary>
        /// The radius of the rounded corners in pixels.
        /// </summary>
        public int CornerRadius
        {
            get { return cornerRadius; }
            set { cornerRadius = value; Invalidate(); }
        }

        /// <summary>
        /// Whether the panel casts a shadow to the lower right.
        /// </summary>
        public bool DropShadow
        {
            get { return dropShadow; }
            set { dropShadow = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (roundCorners == Corners.None && !dropShadow)
            {
                base.OnPaintBackground(e);
                return;
            }

            Graphics g = e.Graphics;
            GradientPainter.PaintParent(g, this);

            g.SmoothingMode = SmoothingMode.AntiAlias;
            int inset = dropShadow ? ShadowDepth : 0;
            var body = new Rectangle(0, 0, Width - inset, Height - inset);
            if (dropShadow)
            {
                var shadow = new Rectangle(ShadowDepth, ShadowDepth, body.Width, body.Height);
                Shapes.DrawRectangle(g, shadow, roundCorners, cornerRadius, Color.FromArgb(60, 0, 0, 0));
            }

            if (BackColor.A > 0)
            {
                Shapes.DrawRectangle(g, body, roundCorners, cornerRadius, BackColor);
            }
        }
    }
}
