using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A group box drawn in one of the suite's styles (<see cref="PaintType"/>): a framed group
    /// with its caption in the top line, a rounded frame, or a frame under a filled caption bar.
    /// </summary>
    public class GroupBox : System.Windows.Forms.GroupBox
    {
        /// <summary>
        /// This is the extra indent left of the caption when MakeRoomForImage is set.
        /// </summary>
        private const int ImageRoom = 20;
        private const int Radius = 6;

        private PaintTypes paintType = PaintTypes.WindowsTheme;
        private Wrap captionFormat = Wrap.None;
        private HorizontalAlignment captionTextAlign = HorizontalAlignment.Left;
        private bool makeRoomForImage;

        /// <summary>
        /// The ways a group box draws itself.
        /// </summary>
        public enum PaintTypes
        {
            WindowsTheme,
            Plain,
            Caption,
            TransparentCaption,
            Outline,
            OutlineCaptionWithoutOutline,
            Flat,
            Flush,
            SmallControl,
            SubGroup,
            TestDifference,
            Rounded,
            StandardWithFullRound,
            ActiveAppearance,
            FormProtocol,
            Filled,
            Gradient,
            Header,
        }

        public GroupBox()
        {
            // With UserPaint, OnPaint draws everything, and the base box draws no frame or caption
            // of its own.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// How the group box is drawn.
        /// </summary>
        public PaintTypes PaintType
        {
            get { return paintType; }
            set { paintType = value; Invalidate(); }
        }

        /// <summary>
        /// How a caption too long for the box is laid out.
        /// </summary>
        public Wrap CaptionFormat
        {
            get { return captionFormat; }
            set { captionFormat = value; Invalidate(); }
        }

        /// <summary>
        /// Where the caption stands in the top line.
        /// </summary>
        public HorizontalAlignment CaptionTextAlign
        {
            get { return captionTextAlign; }
            set { captionTextAlign = value; Invalidate(); }
        }

        /// <summary>
        /// Whether the caption leaves room for an image at its left.
        /// </summary>
        public bool MakeRoomForImage
        {
            get { return makeRoomForImage; }
            set { makeRoomForImage = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The frame uses the suite's dark background color at alpha 120 when enabled, and the
            // system's dark control color when disabled.
            Color frameColor = Enabled ? Color.FromArgb(120, Colors.BackgroundColorDark) : SystemColors.ControlDark;
            Color textColor = Enabled ? ForeColor : SystemColors.GrayText;
            // The caption line is the font height plus 4 px. The other styles run the frame's top
            // through its middle.
            int captionHeight = Font.Height + 4;
            // The caption starts 8 px in, or 28 px when room is kept for an image.
            int indent = 8 + (makeRoomForImage ? ImageRoom : 0);

            switch (paintType)
            {
                // These three styles draw a rounded frame around the whole box with a filled
                // caption bar over its top. Only Gradient shades the bar; the others fill it
                // solid.
                case PaintTypes.Filled:
                case PaintTypes.Gradient:
                case PaintTypes.Header:
                {
                    var bar = new Rectangle(0, 0, Width - 1, captionHeight);
                    var body = new Rectangle(0, 0, Width - 1, Height - 1);
                    using (GraphicsPath path = Shapes.GetRectanglePath(body, Corners.All, Radius))
                    using (var pen = new Pen(frameColor))
                    {
                        g.DrawPath(pen, path);
                    }

                    // The bar is filled after the frame, so it covers the frame's top edge. Only
                    // its top corners are rounded.
                    using (GraphicsPath path = Shapes.GetRectanglePath(bar, Corners.TopLeft | Corners.TopRight, Radius))
                    using (Brush brush = paintType == PaintTypes.Gradient
                        ? (Brush)new LinearGradientBrush(bar, ControlPaint.Light(Colors.BackgroundColorDark, 0.6f), Colors.BackgroundColorDark, LinearGradientMode.Vertical)
                        : new SolidBrush(Colors.BackgroundColorDark))
                    {
                        g.FillPath(brush, path);
                    }

                    // The caption keeps the indent on the left and 8 px on the right. It is white
                    // on the bar, or gray when disabled.
                    DrawCaption(g, new Rectangle(indent, 0, Width - indent - 8, captionHeight), Enabled ? Color.White : SystemColors.GrayText);
                    break;
                }

                default:
                {
                    // The caption is measured here so the frame can be cut out behind it.
                    Rectangle caption = CaptionBounds(g, indent, captionHeight);
                    int top = captionHeight / 2;
                    var frame = new Rectangle(0, top, Width - 1, Height - top - 1);
                    // Only these four styles round the frame's corners. The remaining outline
                    // styles draw a square frame.
                    bool rounded = paintType == PaintTypes.Rounded || paintType == PaintTypes.StandardWithFullRound || paintType == PaintTypes.ActiveAppearance || paintType == PaintTypes.FormProtocol;
                    // OutlineCaptionWithoutOutline draws the caption alone, without any frame.
                    if (paintType != PaintTypes.OutlineCaptionWithoutOutline)
                    {
                        // The clip is saved and restored so the caption cut-out limits only the
                        // frame, not the caption drawn after it.
                        Region clip = g.Clip;
                        if (Text.Length > 0)
                        {
                            // The frame is cut out behind the caption, 2 px wider on each side, so
                            // no line crosses the text. With no text nothing is cut out.
                            g.ExcludeClip(Rectangle.Inflate(caption, 2, 0));
                        }

                        // These four styles draw the system's etched 3D border, so frameColor does
                        // not apply to them.
                        if (paintType == PaintTypes.WindowsTheme || paintType == PaintTypes.Plain || paintType == PaintTypes.Caption || paintType == PaintTypes.TransparentCaption)
                        {
                            ControlPaint.DrawBorder3D(g, frame, Border3DStyle.Etched);
                        }
                        else
                        {
                            using (GraphicsPath path = Shapes.GetRectanglePath(frame, rounded ? Corners.All : Corners.None, Radius))
                            using (var pen = new Pen(frameColor))
                            {
                                g.DrawPath(pen, path);
                            }
                        }

                        g.Clip = clip;
                    }

                    DrawCaption(g, caption, textColor);
                    break;
                }
            }
        }

        private Rectangle CaptionBounds(Graphics g, int indent, int captionHeight)
        {
            // The room is at least 1 px, so a very narrow box still gives a valid size to measure
            // against.
            int room = System.Math.Max(1, Width - indent - 8);
            Size size = TextRenderer.MeasureText(g, Text, Font, new Size(room, captionHeight), TextFormatFlags.SingleLine);
            int width = System.Math.Min(room, size.Width);
            // With width 200 and text 60 wide, Left puts the caption at 8 (28 with image room),
            // Center at 70 and Right at 132. Center and Right ignore the indent.
            int left = captionTextAlign == HorizontalAlignment.Center ? (Width - width) / 2 : captionTextAlign == HorizontalAlignment.Right ? Width - 8 - width : indent;
            return new Rectangle(left, 0, width, captionHeight);
        }

        private void DrawCaption(Graphics g, Rectangle area, Color color)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
            flags |= captionTextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : captionTextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
            // The wrapping values of Wrap break at words, and Trim ends a long caption with an
            // ellipsis. Any other value keeps the caption on one line.
            switch (captionFormat)
            {
                case Wrap.Wrap:
                case Wrap.Yes:
                case Wrap.TRUE:
                case Wrap.Both:
                case Wrap.WrapWithoutGap:
                    flags |= TextFormatFlags.WordBreak;
                    break;
                case Wrap.Trim:
                    flags |= TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
                    break;
                default:
                    flags |= TextFormatFlags.SingleLine;
                    break;
            }

            TextRenderer.DrawText(g, Text, Font, area, color, flags);
        }
    }
}
