/*
 * Draws a slider over the value, range and thumb handling it inherits from ScrollBarBase, and
 * changes only the thumb length, the rounding of values the user picks, and the painting. The
 * thumb keeps a fixed length of 11 pixels. OnPaint always draws the track, then a gradient fill or
 * step dots depending on the paint type, then the knob and the focus cue on top. DrawPoints spaces
 * its dots by the same range-to-length ratio the thumb moves along.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A slider for choosing a value, drawn in one of the suite's styles
    /// (<see cref="PaintType"/>); it lies horizontally unless it is taller than wide. With
    /// <see cref="Snap"/> the user's values are rounded to steps of
    /// <see cref="ScrollBarBase.SmallChange"/>.
    /// </summary>
    public class Slider : ScrollBarBase
    {
        private const int DefaultThumb = 11;
        private const int TrackThickness = 4;

        private PaintTypes paintType = PaintTypes.Modern;
        private bool snap;

        /// <summary>
        /// The ways a slider draws itself.
        /// </summary>
        public enum PaintTypes
        {
            Modern,
            Flat,
            Gradient,
            CanvasPaint,
            WindowsTheme,
            Points,
            TimerB,
        }

        public Slider()
        {
            Size = new Size(150, 24);
            TabStop = true;
        }

        /// <summary>
        /// How the slider is drawn.
        /// </summary>
        public PaintTypes PaintType
        {
            get { return paintType; }
            set { paintType = value; Invalidate(); }
        }

        /// <summary>
        /// Whether values the user chooses are rounded to steps of
        /// <see cref="ScrollBarBase.SmallChange"/> from <see cref="ScrollBarBase.Minimum"/>.
        /// </summary>
        public bool Snap
        {
            get { return snap; }
            set { snap = value; }
        }

        /// <summary>
        /// The thumb length does not depend on the track length.
        /// </summary>
        protected override int DefaultThumbLength(int trackLength)
        {
            return DefaultThumb;
        }

        protected override int AdjustUserValue(int newValue)
        {
            // A step of 1 or less leaves nothing to round to, and also keeps zero or a negative
            // SmallChange out of the division below.
            if (!snap || SmallChange <= 1)
            {
                return newValue;
            }

            // Rounds to the nearest step counted from Minimum. For example, with Minimum 0 and
            // SmallChange 5, a value of 13 gives 2.6 steps, which becomes 3 steps and the value
            // 15; Math.Round sends 12.5 (2.5 steps) to 2, so the value is 10.
            double steps = Math.Round((double)(newValue - Minimum) / SmallChange);
            return Minimum + (int)steps * SmallChange;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle thumb = ThumbBounds;
            Color accent = Enabled ? Colors.BackgroundColorDark : SystemColors.ControlDark;

            // The track runs from half a thumb in from one end to half a thumb in from the other,
            // so the thumb's centre stays on it; Math.Max keeps it at least one pixel long.
            Rectangle track = Vertical
                ? new Rectangle(Width / 2 - TrackThickness / 2, thumb.Height / 2, TrackThickness, Math.Max(1, Height - thumb.Height))
                : new Rectangle(thumb.Width / 2, Height / 2 - TrackThickness / 2, Math.Max(1, Width - thumb.Width), TrackThickness);
            // Flat draws square corners; every other paint type draws rounded ones.
            Corners trackCorners = paintType == PaintTypes.Flat ? Corners.None : Corners.All;
            Shapes.DrawRectangle(g, track, trackCorners, TrackThickness / 2, Color.FromArgb(170, 196, 202));

            if (paintType == PaintTypes.Gradient)
            {
                // Fills the part of the track between its left end and the thumb's centre, or,
                // when vertical, between the thumb's centre and its bottom end.
                Rectangle filled = Vertical
                    ? Rectangle.FromLTRB(track.Left, thumb.Top + thumb.Height / 2, track.Right, track.Bottom)
                    : Rectangle.FromLTRB(track.Left, track.Top, thumb.Left + thumb.Width / 2, track.Bottom);
                // A LinearGradientBrush throws on a rectangle with no area, which happens when the
                // thumb sits at the start of the track.
                if (filled.Width > 0 && filled.Height > 0)
                {
                    using (var brush = new LinearGradientBrush(filled, ControlPaint.Light(accent, 0.8f), accent, Vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal))
                    {
                        g.FillRectangle(brush, filled);
                    }
                }
            }

            if (paintType == PaintTypes.Points || paintType == PaintTypes.TimerB)
            {
                DrawPoints(g, track, accent);
            }

            Rectangle knob = Vertical ? Rectangle.Inflate(thumb, -2, 0) : Rectangle.Inflate(thumb, 0, -2);
            if (paintType == PaintTypes.Flat)
            {
                using (var brush = new SolidBrush(accent))
                {
                    g.FillRectangle(brush, knob);
                }
            }
            else
            {
                // A radius of half the shorter side gives the knob fully rounded ends.
                Shapes.DrawRectangle(g, knob, Corners.All, Math.Min(knob.Width, knob.Height) / 2, accent);
            }

            if (Focused && ShowFocusCues)
            {
                ControlPaint.DrawFocusRectangle(g, ClientRectangle);
            }
        }

        /// <summary>
        /// Marks each <see cref="ScrollBarBase.LargeChange"/> step (or each
        /// <see cref="ScrollBarBase.SmallChange"/> step when there is room) along the track.
        /// </summary>
        private void DrawPoints(Graphics g, Rectangle track, Color color)
        {
            int range = Maximum - Minimum;
            int length = Vertical ? track.Height : track.Width;
            // Uses SmallChange when its steps would be at least 6 pixels apart; otherwise uses
            // LargeChange. For example, with range 100, SmallChange 10 and a 139-pixel track, that
            // is 10 steps of 13 pixels, so the step is 10.
            int step = SmallChange > 0 && length / Math.Max(1, range / SmallChange) >= 6 ? SmallChange : Math.Max(1, LargeChange);
            // Draws nothing when the range is empty or the dots would come closer than 3 pixels.
            if (range <= 0 || length / Math.Max(1, range / step) < 3)
            {
                return;
            }

            using (var brush = new SolidBrush(color))
            {
                for (int v = Minimum; v <= Maximum; v += step)
                {
                    // The product is taken as a long so that a large range times the track length
                    // cannot overflow.
                    int offset = (int)((long)(v - Minimum) * length / range);
                    // Each 3-pixel dot is centred on its position and drawn 3 pixels outside the
                    // track.
                    var dot = Vertical
                        ? new Rectangle(track.Right + 3, track.Top + offset - 1, 3, 3)
                        : new Rectangle(track.Left + offset - 1, track.Bottom + 3, 3, 3);
                    g.FillEllipse(brush, dot);
                }
            }
        }
    }
}
