using System.Collections.Generic;
using System.Drawing;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Values shared by the whole DPOAE module: the caption of its message boxes, the factor that
    /// widens the spectrum kept around a DP point, and the colours handed out to overlaid sessions.
    /// </summary>
    public static class DPStatic
    {
        /// <summary>
        /// The spectrum kept for a point reaches from the DP frequency divided by this factor to the
        /// F2 frequency multiplied by it.
        /// </summary>
        public static double scopeFFTFactor = 2;

        /// <summary>
        /// The colours overlays are drawn in, in the order they are handed out (at most eight
        /// overlays are shown at once).
        /// </summary>
        private static readonly Color[] Palette =
        {
            Color.DarkGreen, Color.DarkOrange, Color.Purple, Color.SaddleBrown,
            Color.Teal, Color.DeepPink, Color.Olive, Color.SlateGray
        };

        private static readonly List<Color> usedColors = new List<Color>();

        /// <summary>
        /// The name of the suite the module runs in.
        /// </summary>
        public static string SuiteName { get; set; } = "DPOAE";

        /// <summary>
        /// The caption of the module's message boxes: the suite's name.
        /// </summary>
        public static string MessageCaption => SuiteName;

        /// <summary>
        /// The colours of the sessions overlaid at the moment, in overlay order (read when printing).
        /// </summary>
        public static List<Color> OverlayColors { get; set; } = new List<Color>();

        /// <summary>
        /// The first palette colour no overlay uses; when all are in use, the first one again.
        /// </summary>
        public static Color GetColor()
        {
            foreach (Color color in Palette)
            {
                if (!usedColors.Contains(color))
                {
                    usedColors.Add(color);
                    return color;
                }
            }

            return Palette[0];
        }

        /// <summary>
        /// Gives a colour back, so GetColor can hand it out again.
        /// </summary>
        public static void ReleaseColor(Color color)
        {
            usedColors.Remove(color);
        }

        /// <summary>
        /// Gives all colours back.
        /// </summary>
        public static void ResetColors()
        {
            usedColors.Clear();
        }
    }
}
