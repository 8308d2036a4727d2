/*
 * Draws a button as a rounded shape with a vertical gradient. A Checked flag picks between two
 * colour pairs, and a disabled button lightens whichever pair applies. OnPaint paints the parent
 * first, then fills and outlines the shape, places an optional image with the text beside it, and
 * finally draws a focus rectangle. Derived buttons recolour it by setting the gradient properties
 * in their constructors.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A round button filled with a vertical gradient; a checked button uses the checked
    /// gradient and, after <see cref="Initialize"/>, its own image.
    /// </summary>
    public class RoundButton : Button
    {
        /// <summary>
        /// Only the Checked setter changes this; clicks leave it alone.
        /// </summary>
        private bool isChecked;
        private Color gradientStartColor = Color.FromArgb(92, 184, 206);
        private Color gradientEndColor = Color.FromArgb(0, 98, 109);
        private Color checkedGradientStartColor = Color.FromArgb(143, 170, 60);
        private Color checkedGradientEndColor = Color.FromArgb(71, 97, 6);
        private Color disabledTextMaskColor = Color.Gray;
        /// <summary>
        /// Both images stay null until Initialize is called, and a null image falls back to the
        /// button's Image property when painting.
        /// </summary>
        private Image checkedImage;
        private Image uncheckedImage;

        public RoundButton()
        {
            // UserPaint makes OnPaint below draw the whole button, and
            // SupportsTransparentBackColor permits a transparent BackColor.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
            ForeColor = Color.White;
        }

        /// <summary>
        /// Whether the button is drawn checked; the button does not change it itself.
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; Invalidate(); }
        }

        public Color GradientStartColor
        {
            get { return gradientStartColor; }
            set { gradientStartColor = value; Invalidate(); }
        }

        public Color GradientEndColor
        {
            get { return gradientEndColor; }
            set { gradientEndColor = value; Invalidate(); }
        }

        public Color CheckedGradientStartColor
        {
            get { return checkedGradientStartColor; }
            set { checkedGradientStartColor = value; Invalidate(); }
        }

        public Color CheckedGradientEndColor
        {
            get { return checkedGradientEndColor; }
            set { checkedGradientEndColor = value; Invalidate(); }
        }

        /// <summary>
        /// The colour of the text while the button is disabled.
        /// </summary>
        public Color DisabledTextMaskColor
        {
            get { return disabledTextMaskColor; }
            set { disabledTextMaskColor = value; Invalidate(); }
        }

        /// <summary>
        /// Sets the image shown while the button is checked and the one shown otherwise.
        /// </summary>
        public void Initialize(Bitmap checkedBitmap, Bitmap uncheckedBitmap)
        {
            checkedImage = checkedBitmap;
            uncheckedImage = uncheckedBitmap;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            GradientPainter.PaintParent(g, this);

            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The shape is inset by 1 pixel and made 3 pixels smaller than the control, which
            // leaves room for the 1-pixel outline. A 40×30 button gives (1, 1, 37, 27).
            var bounds = new Rectangle(1, 1, Width - 3, Height - 3);
            // On a control 3 pixels or less wide or high nothing is drawn beyond the parent
            // background.
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }

            Color start = isChecked ? checkedGradientStartColor : gradientStartColor;
            Color end = isChecked ? checkedGradientEndColor : gradientEndColor;
            // A disabled button keeps its checked or unchecked colours but lightens both ends.
            if (!Enabled)
            {
                start = ControlPaint.Light(start);
                end = ControlPaint.Light(end);
            }

            // Half the shorter side makes a square button a circle and a wider one a pill. For
            // 37×27 the radius is 13.
            int radius = System.Math.Min(bounds.Width, bounds.Height) / 2;
            // The path, brush and pen are disposed at the end of the block. The outline uses a
            // darkened end colour.
            using (GraphicsPath path = Shapes.GetRectanglePath(bounds, Corners.All, radius))
            using (var brush = new LinearGradientBrush(bounds, start, end, LinearGradientMode.Vertical))
            using (var pen = new Pen(ControlPaint.Dark(end), 1f))
            {
                g.FillPath(brush, path);
                g.DrawPath(pen, path);
            }

            // The image for the current state wins. If Initialize left it null, the button's Image
            // is used instead.
            Image image = (isChecked ? checkedImage : uncheckedImage) ?? Image;
            Rectangle textArea = bounds;
            if (image != null)
            {
                // With no text the image is centred in the whole shape. With text it sits in a
                // strip as wide as the image, starting radius / 2 in: for radius 13 it starts at x
                // = 1 + 6 = 7.
                Rectangle imageArea = string.IsNullOrEmpty(Text) ? bounds : new Rectangle(bounds.Left + radius / 2, bounds.Top, image.Width, bounds.Height);
                Shapes.DrawImage(g, imageArea, image, ContentAlignment.MiddleCenter);
                if (!string.IsNullOrEmpty(Text))
                {
                    // The text then fills the space from the image's right edge to the shape's
                    // right edge.
                    textArea = Rectangle.FromLTRB(imageArea.Right, bounds.Top, bounds.Right, bounds.Bottom);
                }
            }

            // DisabledTextMaskColor replaces ForeColor only while the button is disabled.
            Color textColor = Enabled ? ForeColor : disabledTextMaskColor;
            TextRenderer.DrawText(g, Text, Font, textArea, textColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);

            if (Focused && ShowFocusCues)
            {
                // The focus rectangle is pulled in by radius / 2 on each side and 3 at top and
                // bottom so it stays inside the rounded ends. For bounds (1, 1, 37, 27) with
                // radius 13 it is (7, 4, 25, 21).
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(bounds, -radius / 2, -3));
            }
        }
    }
}
