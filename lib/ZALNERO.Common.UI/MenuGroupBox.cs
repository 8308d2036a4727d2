/*
 * Draws a panel whose top CaptionHeight pixels form a caption band holding the Text, and folds the
 * panel to that band on a caption click. OnPaintBackground draws all of it: the parent's look, the
 * body fill, the band and its text. DisplayRectangle moves docked children below the band.
 * Minimized saves the height before folding and can hide children whose top lies in the band; it
 * records them in hiddenInCaption so unfolding restores exactly those.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A group of a module's menu: a panel with a caption band of <see cref="CaptionHeight"/>
    /// pixels at the top, drawn in one of the <see cref="CaptionStyleEnum"/> styles. With
    /// <see cref="CanToggle"/> a click on the caption folds the group down to its caption
    /// (<see cref="Minimized"/>) and back.
    /// </summary>
    public class MenuGroupBox : System.Windows.Forms.Panel
    {
        private const int Radius = 8;

        /// <summary>
        /// Holds only the controls hidden by folding, so controls hidden before the fold stay
        /// hidden after it.
        /// </summary>
        private readonly List<Control> hiddenInCaption = new List<Control>();
        private bool canToggle;
        private StringAlignment captionAlignment = StringAlignment.Center;
        private FormatFlag captionFormatFlag = FormatFlag.None;
        private int captionHeight = 24;
        private CaptionStyleEnum captionStyle = CaptionStyleEnum.Normal;
        private HorizontalAlignment captionTextAlign = HorizontalAlignment.Left;
        private bool hideControlsInCaption;
        private bool minimized;
        /// <summary>
        /// Height before the last fold; 0 until the first fold.
        /// </summary>
        private int expandedHeight;
        private Corners roundedCorners = Corners.None;

        /// <summary>
        /// How the caption text is laid out.
        /// </summary>
        public enum FormatFlag
        {
            None = 0,
            NoWrap = 1,
        }

        /// <summary>
        /// The ways the caption band is drawn.
        /// </summary>
        public enum CaptionStyleEnum
        {
            None,
            Normal,
            Flat,
            ms,
            Left,
            Gradient,
            Silver,
            CaptionWithLine,
            DoubleLinePaint,
        }

        public MenuGroupBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Whether a click on the caption folds and unfolds the group.
        /// </summary>
        public bool CanToggle
        {
            get { return canToggle; }
            // The hand cursor applies to the whole panel, not only the band.
            set { canToggle = value; Cursor = value ? Cursors.Hand : Cursors.Default; }
        }

        /// <summary>
        /// The vertical place of the caption text in the caption band.
        /// </summary>
        public StringAlignment CaptionAlignment
        {
            get { return captionAlignment; }
            set { captionAlignment = value; Invalidate(); }
        }

        /// <summary>
        /// Whether a long caption wraps (<see cref="FormatFlag.None"/>) or stays on one line.
        /// </summary>
        public FormatFlag CaptionFormatFlag
        {
            get { return captionFormatFlag; }
            set { captionFormatFlag = value; Invalidate(); }
        }

        /// <summary>
        /// The height of the caption band in pixels.
        /// </summary>
        public int CaptionHeight
        {
            get { return captionHeight; }
            // Negative heights become 0. PerformLayout re-docks the children because
            // DisplayRectangle depends on this height.
            set { captionHeight = System.Math.Max(0, value); PerformLayout(); Invalidate(); }
        }

        public CaptionStyleEnum CaptionStyle
        {
            get { return captionStyle; }
            set { captionStyle = value; Invalidate(); }
        }

        /// <summary>
        /// The horizontal place of the caption text.
        /// </summary>
        public HorizontalAlignment CaptionTextAlign
        {
            get { return captionTextAlign; }
            set { captionTextAlign = value; Invalidate(); }
        }

        /// <summary>
        /// Whether controls placed in the caption band are hidden while the group is folded.
        /// </summary>
        public bool HideControlsInCaption
        {
            get { return hideControlsInCaption; }
            set { hideControlsInCaption = value; }
        }

        /// <summary>
        /// The corners drawn rounded.
        /// </summary>
        public Corners RoundedCorners
        {
            get { return roundedCorners; }
            set { roundedCorners = value; Invalidate(); }
        }

        /// <summary>
        /// Whether the group is folded down to its caption band.
        /// </summary>
        public bool Minimized
        {
            get
            {
                return minimized;
            }

            set
            {
                // Setting the same value again does nothing, so a second fold cannot overwrite
                // expandedHeight with the caption height.
                if (value == minimized)
                {
                    return;
                }

                minimized = value;
                if (minimized)
                {
                    expandedHeight = Height;
                    Height = captionHeight;
                    if (hideControlsInCaption)
                    {
                        foreach (Control control in Controls)
                        {
                            // With a 24 px band, a visible control at Top 20 is hidden and
                            // recorded; one at Top 24 is not.
                            if (control.Visible && control.Top < captionHeight)
                            {
                                control.Visible = false;
                                hiddenInCaption.Add(control);
                            }
                        }
                    }
                }
                else
                {
                    // The saved height is restored only if it is taller than the band. The
                    // recorded controls are shown again whatever HideControlsInCaption now says.
                    Height = expandedHeight > captionHeight ? expandedHeight : Height;
                    foreach (Control control in hiddenInCaption)
                    {
                        control.Visible = true;
                    }

                    hiddenInCaption.Clear();
                }
            }
        }

        /// <summary>
        /// Docked controls fill the area under the caption band.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle area = base.DisplayRectangle;
                // Style None reserves no band, matching OnPaintBackground, which then draws none.
                int top = captionStyle == CaptionStyleEnum.None ? 0 : captionHeight;
                // The bottom never rises above the new top: base area 0,0–200,100 with a 24 px
                // band gives 0,24–200,100, and a panel 10 px high gives height 0.
                return Rectangle.FromLTRB(area.Left, area.Top + top, area.Right, System.Math.Max(area.Top + top, area.Bottom));
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // MouseClick handlers run before the fold. Only a left click on the panel's own
            // surface above CaptionHeight toggles it.
            if (canToggle && e.Button == MouseButtons.Left && e.Y < captionHeight)
            {
                Minimized = !minimized;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            GradientPainter.PaintParent(g, this);

            g.SmoothingMode = SmoothingMode.AntiAlias;
            // A fully transparent BackColor skips the body fill.
            if (BackColor.A > 0)
            {
                Shapes.DrawRectangle(g, ClientRectangle, roundedCorners, Radius, BackColor);
            }

            if (captionStyle == CaptionStyleEnum.None || captionHeight == 0)
            {
                return;
            }

            var band = new Rectangle(0, 0, Width, captionHeight);
            // Only the top corners of RoundedCorners apply, so the band's bottom edge stays square
            // against the body.
            Corners bandCorners = roundedCorners & (Corners.TopLeft | Corners.TopRight);
            switch (captionStyle)
            {
                case CaptionStyleEnum.Gradient:
                case CaptionStyleEnum.Silver:
                    // Gradient runs from Colors.BackgroundColorDark lightened by half down to that
                    // colour; Silver uses two fixed greys.
                    Color top = captionStyle == CaptionStyleEnum.Silver ? Color.FromArgb(245, 245, 245) : ControlPaint.Light(Colors.BackgroundColorDark, 0.5f);
                    Color bottom = captionStyle == CaptionStyleEnum.Silver ? Color.FromArgb(190, 195, 200) : Colors.BackgroundColorDark;
                    using (GraphicsPath path = Shapes.GetRectanglePath(band, bandCorners, Radius))
                    using (var brush = new LinearGradientBrush(band, top, bottom, LinearGradientMode.Vertical))
                    {
                        g.FillPath(brush, path);
                    }

                    break;
                case CaptionStyleEnum.CaptionWithLine:
                case CaptionStyleEnum.DoubleLinePaint:
                    using (var pen = new Pen(ForeColor))
                    {
                        // The line is 4 px in from each side and 2 px above the band's bottom.
                        // DoubleLinePaint adds one at the bottom edge, so a 24 px band gives lines
                        // at y 22 and 24.
                        g.DrawLine(pen, 4, captionHeight - 2, Width - 5, captionHeight - 2);
                        if (captionStyle == CaptionStyleEnum.DoubleLinePaint)
                        {
                            g.DrawLine(pen, 4, captionHeight, Width - 5, captionHeight);
                        }
                    }

                    break;
                default:
                    // Normal, Flat, ms and Left fill the band with Colors.BackgroundColorDark.
                    Shapes.DrawRectangle(g, band, bandCorners, Radius, Colors.BackgroundColorDark);
                    break;
            }

            var textArea = new Rectangle(6, 0, Width - 12, captionHeight - 2);
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis;
            flags |= captionFormatFlag == FormatFlag.NoWrap ? TextFormatFlags.SingleLine : TextFormatFlags.WordBreak;
            // Style Left forces left alignment whatever CaptionTextAlign says.
            HorizontalAlignment horizontal = captionStyle == CaptionStyleEnum.Left ? HorizontalAlignment.Left : captionTextAlign;
            flags |= horizontal == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : horizontal == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
            flags |= captionAlignment == StringAlignment.Near ? TextFormatFlags.Top : captionAlignment == StringAlignment.Far ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(g, Text, Font, textArea, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // The caption is drawn during the background paint, so new Text needs a repaint.
            Invalidate();
        }
    }
}
