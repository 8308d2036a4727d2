/*
 * Draws a Windows Forms label entirely itself, in a style chosen by PaintType. OnPaintBackground
 * fills the area first; for some styles PaintParentColor runs, then a flat or vertical-gradient
 * fill shaped by RoundCorners is drawn. OnPaint then draws the image, the text, any border or
 * underline from DrawDecoration, and last the optional SubText. Every appearance setter stores its
 * value and calls Invalidate, so a change shows at the next paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A label drawn in one of the suite's styles (<see cref="PaintType"/>): plain text, a filled
    /// box with rounded corners, a gradient title, a bordered or underlined text; it can show a
    /// small second text (<see cref="SubText"/>) in a corner.
    /// </summary>
    public class Label : System.Windows.Forms.Label
    {
        /// <summary>
        /// Radius in pixels given to both the background fill and the border outline, so the two
        /// shapes line up.
        /// </summary>
        private const int CornerRadius = 6;

        private PaintTypes paintType = PaintTypes.Normal;
        /// <summary>
        /// Black at alpha 60, so the default border darkens what lies under it instead of covering
        /// it.
        /// </summary>
        private Color borderColor = Color.FromArgb(60, 0, 0, 0);
        private float borderWidth = 1f;
        private Corners roundCorners = Corners.None;
        private ContentAlignment requiredIndicatorAlign = ContentAlignment.TopRight;
        private bool subIndicatorItem01 = true;
        private string subText = string.Empty;
        private Color subTextColor = Color.DarkGray;
        private bool trim;

        /// <summary>
        /// The ways a label draws itself.
        /// </summary>
        public enum PaintTypes
        {
            /// <summary>
            /// Only members named in the switches of OnPaintBackground, DrawDecoration and
            /// TextColor change the drawing; the rest, Normal among them, get the base background
            /// and plain text.
            /// </summary>
            Normal,
            Default,
            Text,
            StringFormat,
            Transparent,
            DefaultEraseBackground,
            BaseOnParent,
            Black,
            BlankString,
            Solid,
            Flat,
            Cell,
            Style1,
            Style2,
            Gradient,
            Title,
            SubTitle,
            Border,
            Bordered,
            BorderedText,
            BorderedTextWithRoundedCorners,
            Frame,
            Outline,
            Outlined,
            Outlined3d,
            Underline,
        }

        public Label()
        {
            // With UserPaint and AllPaintingInWmPaint set, drawing goes through OnPaintBackground
            // and OnPaint here, and double buffering stops the two steps from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// How the label draws itself.
        /// </summary>
        [DefaultValue(PaintTypes.Normal)]
        public PaintTypes PaintType
        {
            get { return paintType; }
            set { paintType = value; Invalidate(); }
        }

        /// <summary>
        /// The colour of the border of the bordered styles.
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// The width of the border (and underline) in pixels.
        /// </summary>
        public float BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; Invalidate(); }
        }

        /// <summary>
        /// The corners drawn rounded by the filled and bordered styles.
        /// </summary>
        public Corners RoundCorners
        {
            get { return roundCorners; }
            set { roundCorners = value; Invalidate(); }
        }

        /// <summary>
        /// Where <see cref="SubText"/> is drawn.
        /// </summary>
        public ContentAlignment RequiredIndicatorAlign
        {
            get { return requiredIndicatorAlign; }
            set { requiredIndicatorAlign = value; Invalidate(); }
        }

        /// <summary>
        /// Whether <see cref="SubText"/> is shown.
        /// </summary>
        public bool SubIndicatorItem01
        {
            get { return subIndicatorItem01; }
            set { subIndicatorItem01 = value; Invalidate(); }
        }

        /// <summary>
        /// A small second text drawn at <see cref="RequiredIndicatorAlign"/>.
        /// </summary>
        public string SubText
        {
            get { return subText; }
            // Null becomes empty, so OnPaint can test subText.Length without a null check.
            set { subText = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>
        /// The colour of <see cref="SubText"/>.
        /// </summary>
        public Color SubTextColor
        {
            get { return subTextColor; }
            set { subTextColor = value; Invalidate(); }
        }

        /// <summary>
        /// When set, a text too long for the label ends in an ellipsis instead of wrapping.
        /// </summary>
        public bool Trim
        {
            get { return trim; }
            set { trim = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // For filled styles PaintParentColor runs before the fill, so any area the rounded
            // shape leaves uncovered shows what that call paints.
            switch (paintType)
            {
                case PaintTypes.Solid:
                case PaintTypes.Flat:
                case PaintTypes.Cell:
                case PaintTypes.Style1:
                case PaintTypes.Style2:
                case PaintTypes.BlankString:
                // This style and Cell are both filled here and outlined in DrawDecoration.
                case PaintTypes.BorderedTextWithRoundedCorners:
                    PaintParentColor(e.Graphics);
                    Shapes.DrawRectangle(e.Graphics, ClientRectangle, roundCorners, CornerRadius, BackColor);
                    break;
                case PaintTypes.Gradient:
                case PaintTypes.Title:
                case PaintTypes.SubTitle:
                    PaintParentColor(e.Graphics);
                    using (GraphicsPath path = Shapes.GetRectanglePath(ClientRectangle, roundCorners, CornerRadius))
                    using (var brush = new LinearGradientBrush(ClientRectangle, ControlPaint.Light(BackColor, 0.6f), BackColor, LinearGradientMode.Vertical))
                    {
                        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        e.Graphics.FillPath(brush, path);
                    }

                    break;
                case PaintTypes.BaseOnParent:
                    if (Parent != null)
                    {
                        // Only a fully opaque parent colour is used, otherwise
                        // SystemColors.Control; without a parent the base background paints
                        // instead.
                        e.Graphics.Clear(Parent.BackColor.A == 255 ? Parent.BackColor : SystemColors.Control);
                    }
                    else
                    {
                        base.OnPaintBackground(e);
                    }

                    break;
                default:
                    base.OnPaintBackground(e);
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Text and image stay inside the padding: a 100×20 label with Padding 3 on all sides
            // gives the rectangle from (3,3) to (97,17).
            Rectangle content = Rectangle.FromLTRB(Padding.Left, Padding.Top, Width - Padding.Right, Height - Padding.Bottom);

            if (Image != null)
            {
                Rectangle imageArea = Shapes.Align(content, Image.Size, ImageAlign);
                g.DrawImage(Image, imageArea);
            }

            TextRenderer.DrawText(g, Text, Font, content, TextColor(), TextFlags());

            // The decoration is drawn after the text, so a border or underline lies on top of it.
            DrawDecoration(g);

            if (subIndicatorItem01 && subText.Length > 0)
            {
                // Sub text uses three quarters of the label font, never under 6 points: 8.25pt
                // gives 6.19pt, 7pt gives 6pt. It is aligned within the whole ClientRectangle, not
                // the padded area.
                using (var small = new Font(Font.FontFamily, System.Math.Max(Font.Size * 0.75f, 6f), FontStyle.Regular))
                {
                    Size size = TextRenderer.MeasureText(subText, small);
                    Rectangle area = Shapes.Align(ClientRectangle, size, requiredIndicatorAlign);
                    TextRenderer.DrawText(g, subText, small, area, subTextColor, TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
                }
            }
        }

        private void DrawDecoration(Graphics g)
        {
            switch (paintType)
            {
                case PaintTypes.Border:
                case PaintTypes.Bordered:
                case PaintTypes.BorderedText:
                case PaintTypes.BorderedTextWithRoundedCorners:
                case PaintTypes.Frame:
                case PaintTypes.Outline:
                case PaintTypes.Outlined:
                case PaintTypes.Cell:
                    using (var pen = new Pen(borderColor, borderWidth))
                    {
                        // The pen is centred on the path, so moving in by half its width and
                        // shrinking by its width keeps the stroke inside. With Width 100 and
                        // BorderWidth 2 the rectangle runs from x 1 to 98, and the stroke covers 0
                        // to 99.
                        float inset = borderWidth / 2f;
                        var outline = Rectangle.Round(new RectangleF(inset, inset, Width - borderWidth - 1, Height - borderWidth - 1));
                        // This style rounds all four corners when RoundCorners is None; in every
                        // other case RoundCorners is used as set.
                        Corners corners = paintType == PaintTypes.BorderedTextWithRoundedCorners && roundCorners == Corners.None ? Corners.All : roundCorners;
                        using (GraphicsPath path = Shapes.GetRectanglePath(outline, corners, CornerRadius))
                        {
                            g.SmoothingMode = SmoothingMode.AntiAlias;
                            g.DrawPath(pen, path);
                        }
                    }

                    break;
                case PaintTypes.Outlined3d:
                    ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.SunkenOuter);
                    break;
                case PaintTypes.Underline:
                    using (var pen = new Pen(ForeColor, borderWidth))
                    {
                        // The line's centre sits half its width above the last row: Height 20 and
                        // BorderWidth 2 give y 18, so rows 17 to 19 are covered. It uses
                        // ForeColor, not BorderColor.
                        float y = Height - borderWidth / 2f - 1;
                        g.DrawLine(pen, 0, y, Width, y);
                    }

                    break;
            }
        }

        private Color TextColor()
        {
            // Disabled wins over every style, so a disabled Black label is grey.
            if (!Enabled)
            {
                return SystemColors.GrayText;
            }

            if (paintType == PaintTypes.Black)
            {
                return Color.Black;
            }

            if (paintType == PaintTypes.BaseOnParent && Parent != null)
            {
                return Parent.ForeColor;
            }

            return ForeColor;
        }

        private TextFormatFlags TextFlags()
        {
            TextFormatFlags flags = TextFormatFlags.NoPadding;
            // ContentAlignment gives each cell one bit. The top row sits in 0x00F, the middle row
            // in 0x0F0 and the bottom row in 0xF00, with the left, centre and right columns at 1,
            // 2 and 4. The masks 0x111 and 0x222 pick the left and centre columns, and 0x007 and
            // 0x070 pick the top and middle rows; anything else is right or bottom. For example,
            // MiddleRight (0x040) gives Right and VerticalCenter.
            int align = (int)TextAlign;
            flags |= (align & 0x111) != 0 ? TextFormatFlags.Left : (align & 0x222) != 0 ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Right;
            flags |= (align & 0x007) != 0 ? TextFormatFlags.Top : (align & 0x070) != 0 ? TextFormatFlags.VerticalCenter : TextFormatFlags.Bottom;
            // Trim or the inherited AutoEllipsis gives one line ending in an ellipsis; otherwise
            // the text wraps at words.
            flags |= trim || AutoEllipsis ? TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine : TextFormatFlags.WordBreak;
            if (!UseMnemonic)
            {
                flags |= TextFormatFlags.NoPrefix;
            }

            return flags;
        }

        private void PaintParentColor(Graphics g)
        {
            GradientPainter.PaintParent(g, this);
        }
    }
}
