using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// Paints the vertical background gradient that the suite's forms and panels share.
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
    }
}
