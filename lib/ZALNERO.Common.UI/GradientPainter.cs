using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// Paints the vertical background gradient that the suite's forms and panels share, and the
    /// parent's background behind controls that do not fill their whole area.
    /// </summary>
    internal static class GradientPainter
    {
        /// <summary>The light top colour.</summary>
        internal static readonly Color LightColor = Color.FromArgb(236, 245, 247);

        /// <summary>The darker bottom colour.</summary>
        internal static readonly Color DarkColor = Color.FromArgb(178, 210, 217);

        /// <summary>
        /// Fills <paramref name="bounds"/> with a vertical gradient from <paramref name="top"/> to
        /// <paramref name="bottom"/>.
        /// </summary>
        internal static void Paint(Graphics g, Rectangle bounds, Color top, Color bottom)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }

            using (var brush = new LinearGradientBrush(bounds, top, bottom, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, bounds);
            }
        }

        /// <summary>
        /// Paints what the parents of <paramref name="control"/> show behind it (the suite's
        /// gradient or the first opaque back colour up the chain), so that rounded corners let
        /// the background through.
        /// </summary>
        internal static void PaintParent(Graphics g, Control control)
        {
            Point offset = control.Location;
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is GradientForm || parent is GradientUserControl)
                {
                    var parentArea = new Rectangle(-offset.X, -offset.Y, parent.ClientSize.Width, parent.ClientSize.Height);
                    Paint(g, parentArea, LightColor, DarkColor);
                    return;
                }

                if (parent.BackColor.A == 255)
                {
                    g.Clear(parent.BackColor);
                    return;
                }

                offset.Offset(parent.Location);
            }

            g.Clear(SystemColors.Control);
        }
    }
}
