/*
 * Paints a round status lamp whose colour comes from StatusColor. Setting that property stores the
 * value and invalidates, so OnPaint redraws with the new colour; ColorOf turns each enum value
 * into an RGB colour. OnPaint fills the largest circle that fits the control with a radial
 * gradient lit from the upper left, then outlines it in a darker shade.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A round lamp that shows a state by its colour (<see cref="StatusColor"/>); off is a dark
    /// grey lamp.
    /// </summary>
    public class StatusLED : Control
    {
        private StatusColors statusColor = StatusColors.Off;

        /// <summary>
        /// The colours the lamp can show.
        /// </summary>
        public enum StatusColors
        {
            Off,
            Gray,
            WhiteLight,
            Green,
            Yellow,
            Orange,
            Red,
            Blue,
        }

        public StatusLED()
        {
            // SupportsTransparentBackColor has to be on before BackColor is set to Transparent, or
            // WinForms rejects that colour. ResizeRedraw is needed because the lamp's size comes
            // from the control's size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Size = new Size(20, 20);
        }

        /// <summary>
        /// The colour the lamp shows.
        /// </summary>
        public StatusColors StatusColor
        {
            get { return statusColor; }
            set { statusColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The 2-pixel margin keeps the 1-pixel outline inside the control. For 20x20 the
            // diameter is 18 and the lamp is (1,1,18,18). A control 2 pixels or smaller draws
            // nothing.
            int diameter = System.Math.Min(Width, Height) - 2;
            if (diameter <= 0)
            {
                return;
            }

            var lamp = new Rectangle((Width - diameter) / 2, (Height - diameter) / 2, diameter, diameter);
            Color colour = ColorOf(statusColor);
            using (var path = new GraphicsPath())
            {
                path.AddEllipse(lamp);
                using (var brush = new PathGradientBrush(path))
                {
                    // The highlight sits a third of the way in, so for (1,1,18,18) it is at (7,7)
                    // and the lamp looks lit from the upper left.
                    brush.CenterPoint = new PointF(lamp.Left + lamp.Width / 3f, lamp.Top + lamp.Height / 3f);
                    // Off gets the same colour at the centre and the rim, so it is a flat dark
                    // lamp with no highlight.
                    brush.CenterColor = statusColor == StatusColors.Off ? colour : ControlPaint.LightLight(colour);
                    brush.SurroundColors = new[] { colour };
                    g.FillEllipse(brush, lamp);
                }
            }

            using (var pen = new Pen(ControlPaint.Dark(colour), 1f))
            {
                g.DrawEllipse(pen, lamp);
            }
        }

        private static Color ColorOf(StatusColors status)
        {
            switch (status)
            {
                case StatusColors.Gray:
                    return Color.Gray;
                case StatusColors.WhiteLight:
                    return Color.FromArgb(245, 245, 245);
                case StatusColors.Green:
                    return Color.FromArgb(40, 200, 40);
                case StatusColors.Yellow:
                    return Color.FromArgb(250, 220, 20);
                case StatusColors.Orange:
                    return Color.FromArgb(250, 140, 20);
                case StatusColors.Red:
                    return Color.FromArgb(230, 30, 30);
                case StatusColors.Blue:
                    return Color.FromArgb(30, 100, 230);
                default:
                    // Off, and any value outside the enum, falls here and gets the dark grey.
                    return Color.FromArgb(70, 70, 70);
            }
        }
    }
}
