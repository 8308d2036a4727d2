using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// Drawing helpers shared by the controls and the print elements: rounded rectangles, aligned
    /// text, rotation of a print area and fitting a font to a box.
    /// </summary>
    public static class Shapes
    {
        /// <summary>
        /// The outline of <paramref name="bounds"/> with the given corners rounded by
        /// <paramref name="radius"/> pixels (a radius of 0 or less gives sharp corners).
        /// </summary>
        public static GraphicsPath GetRectanglePath(Rectangle bounds, Corners corners, int radius)
        {
            var path = new GraphicsPath();
            int diameter = Math.Min(Math.Max(radius, 0) * 2, Math.Min(bounds.Width, bounds.Height));
            if (diameter <= 0 || corners == Corners.None)
            {
                path.AddRectangle(bounds);
                return path;
            }

            var arc = new Rectangle(bounds.Location, new Size(diameter, diameter));
            if ((corners & Corners.TopLeft) != 0)
            {
                path.AddArc(arc, 180, 90);
            }
            else
            {
                path.AddLine(bounds.Left, bounds.Top, bounds.Left, bounds.Top);
            }

            arc.X = bounds.Right - diameter;
            if ((corners & Corners.TopRight) != 0)
            {
                path.AddArc(arc, 270, 90);
            }
            else
            {
                path.AddLine(bounds.Right, bounds.Top, bounds.Right, bounds.Top);
            }

            arc.Y = bounds.Bottom - diameter;
            if ((corners & Corners.BottomRight) != 0)
            {
                path.AddArc(arc, 0, 90);
            }
            else
            {
                path.AddLine(bounds.Right, bounds.Bottom, bounds.Right, bounds.Bottom);
            }

            arc.X = bounds.Left;
            if ((corners & Corners.BottomLeft) != 0)
            {
                path.AddArc(arc, 90, 90);
            }
            else
            {
                path.AddLine(bounds.Left, bounds.Bottom, bounds.Left, bounds.Bottom);
            }

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Fills <paramref name="bounds"/> with <paramref name="color"/>, the given corners
        /// rounded by <paramref name="radius"/> pixels.
        /// </summary>
        public static void DrawRectangle(Graphics g, Rectangle bounds, Corners corners, int radius, Color color)
        {
            using (GraphicsPath path = GetRectanglePath(bounds, corners, radius))
            using (var brush = new SolidBrush(color))
            {
                SmoothingMode smoothing = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPath(brush, path);
                g.SmoothingMode = smoothing;
            }
        }

        /// <summary>
        /// Draws an X from corner to corner of <paramref name="bounds"/>.
        /// </summary>
        public static void DrawX(Graphics g, Rectangle bounds, Color color)
        {
            using (var pen = new Pen(color, 2f))
            {
                SmoothingMode smoothing = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
                g.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Top);
                g.SmoothingMode = smoothing;
            }
        }

        /// <summary>
        /// Draws <paramref name="text"/> inside <paramref name="bounds"/> at the given alignment,
        /// wrapped onto more lines when <paramref name="wordWrap"/> is set.
        /// </summary>
        public static void DrawText(Graphics g, Rectangle bounds, string text, Font font, ContentAlignment alignment, Color color, HotkeyPrefix hotkey, bool wordWrap)
        {
            using (StringFormat format = CreateFormat(alignment, hotkey, wordWrap))
            using (var brush = new SolidBrush(color))
            {
                g.DrawString(text ?? string.Empty, font ?? Fonts.Normal, brush, bounds, format);
            }
        }

        /// <summary>
        /// Draws one line of <paramref name="text"/> vertically centred in <paramref name="bounds"/>
        /// with the given horizontal alignment.
        /// </summary>
        public static void DrawText(Graphics g, Rectangle bounds, string text, Font font, HorizontalAlignment alignment, Color color, HotkeyPrefix hotkey)
        {
            DrawText(g, bounds, text, font, ToContentAlignment(alignment), color, hotkey, false);
        }

        /// <summary>
        /// Draws <paramref name="text"/> vertically centred in <paramref name="bounds"/>; a disabled
        /// text is drawn grey, and <paramref name="wordWrap"/> lets it run onto more lines.
        /// </summary>
        public static void DrawText(Graphics g, Rectangle bounds, string text, Font font, HorizontalAlignment alignment, Color color, bool enabled, bool wordWrap)
        {
            Color textColor = enabled ? color : SystemColors.GrayText;
            DrawText(g, bounds, text, font, ToContentAlignment(alignment), textColor, HotkeyPrefix.None, wordWrap);
        }

        /// <summary>
        /// Draws <paramref name="image"/> unscaled inside <paramref name="bounds"/> at the given
        /// alignment; an image larger than the bounds is shrunk to fit, keeping its proportions.
        /// </summary>
        public static void DrawImage(Graphics g, Rectangle bounds, Image image, ContentAlignment alignment)
        {
            if (image == null)
            {
                return;
            }

            float scale = Math.Min(1f, Math.Min((float)bounds.Width / image.Width, (float)bounds.Height / image.Height));
            var size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
            Rectangle target = Align(bounds, size, alignment);
            g.DrawImage(image, target);
        }

        /// <summary>
        /// Turns the drawing of <paramref name="g"/> by <paramref name="rotation"/> degrees around
        /// the centre of <paramref name="bounds"/>, and replaces <paramref name="bounds"/> with the
        /// area to draw into afterwards (width and height swap at 90 and 270 degrees), so that
        /// whatever is drawn there ends up turned inside the original area.
        /// </summary>
        public static void Rotate(Graphics g, ref Rectangle bounds, int rotation)
        {
            int angle = ((rotation % 360) + 360) % 360;
            if (angle == 0)
            {
                return;
            }

            float centreX = bounds.X + bounds.Width / 2f;
            float centreY = bounds.Y + bounds.Height / 2f;
            g.TranslateTransform(centreX, centreY);
            g.RotateTransform(angle);
            g.TranslateTransform(-centreX, -centreY);

            if (angle == 90 || angle == 270)
            {
                int width = bounds.Height;
                int height = bounds.Width;
                bounds = new Rectangle((int)Math.Round(centreX - width / 2f), (int)Math.Round(centreY - height / 2f), width, height);
            }
        }

        /// <summary>
        /// The largest size of <paramref name="font"/>, between <paramref name="minimumSize"/> and
        /// <paramref name="maximumSize"/> points, at which <paramref name="text"/> fits into
        /// <paramref name="size"/>.
        /// </summary>
        public static Font ScaleFont(Graphics g, float minimumSize, float maximumSize, Size size, string text, Font font, StringFormat format)
        {
            if (string.IsNullOrEmpty(text) || size.Width <= 0 || size.Height <= 0)
            {
                return font;
            }

            float low = minimumSize;
            float high = maximumSize;
            while (high - low > 0.25f)
            {
                float middle = (low + high) / 2f;
                using (var trial = new Font(font.FontFamily, middle, font.Style, GraphicsUnit.Point))
                {
                    SizeF measured = g.MeasureString(text, trial, size.Width, format);
                    if (measured.Width <= size.Width && measured.Height <= size.Height)
                    {
                        low = middle;
                    }
                    else
                    {
                        high = middle;
                    }
                }
            }

            return new Font(font.FontFamily, low, font.Style, GraphicsUnit.Point);
        }

        internal static StringFormat CreateFormat(ContentAlignment alignment, HotkeyPrefix hotkey, bool wordWrap)
        {
            var format = new StringFormat { HotkeyPrefix = hotkey, Trimming = StringTrimming.EllipsisCharacter };
            if (!wordWrap)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }

            int value = (int)alignment;
            bool left = (value & 0x111) != 0;
            bool centre = (value & 0x222) != 0;
            bool top = (value & 0x007) != 0;
            bool middle = (value & 0x070) != 0;
            format.Alignment = left ? StringAlignment.Near : centre ? StringAlignment.Center : StringAlignment.Far;
            format.LineAlignment = top ? StringAlignment.Near : middle ? StringAlignment.Center : StringAlignment.Far;
            return format;
        }

        internal static ContentAlignment ToContentAlignment(HorizontalAlignment alignment)
        {
            switch (alignment)
            {
                case HorizontalAlignment.Center:
                    return ContentAlignment.MiddleCenter;
                case HorizontalAlignment.Right:
                    return ContentAlignment.MiddleRight;
                default:
                    return ContentAlignment.MiddleLeft;
            }
        }

        internal static Rectangle Align(Rectangle bounds, Size size, ContentAlignment alignment)
        {
            int value = (int)alignment;
            int x = (value & 0x111) != 0 ? bounds.Left : (value & 0x222) != 0 ? bounds.Left + (bounds.Width - size.Width) / 2 : bounds.Right - size.Width;
            int y = (value & 0x007) != 0 ? bounds.Top : (value & 0x070) != 0 ? bounds.Top + (bounds.Height - size.Height) / 2 : bounds.Bottom - size.Height;
            return new Rectangle(new Point(x, y), size);
        }
    }
}
