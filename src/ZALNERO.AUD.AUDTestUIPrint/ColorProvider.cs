/*
 * Hands out chart colors in a fixed round-robin order from a palette of eight RGB values, so
 * successive callers get distinct colors until the palette is used up and then the sequence
 * repeats. Each instance keeps its own position, so two providers both start at the first color
 * independently of each other.
 */
using System;
using System.Linq;
using System.Drawing;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    /// <summary>
    /// Summary description for ColorProvider.
    /// </summary>
    public class ColorProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ColorProvider()
        {
            // The array order is the order GetColor returns the colors, and the wrap in GetColor
            // follows this array's length, so adding or reordering entries changes which color
            // each successive caller receives.
            this.Colors = new Color[] { ColorProvider.ChartHistory1, ColorProvider.ChartHistory2, 
                ColorProvider.ChartHistory3, ColorProvider.ChartHistory4, ColorProvider.ChartHistory5,
                ColorProvider.ChartHistory6, ColorProvider.ChartHistory7, ColorProvider.ChartHistory8 };

            this.currentColorIndex = 0;
        }

        /// <summary>
        /// Get a Color
        /// </summary>
        public Color GetColor()
        {
            Color color = this.Colors[this.currentColorIndex];

            this.currentColorIndex++;
            // Wrap back to the start after the last entry, so the ninth call returns the same
            // color as the first.
            if (this.currentColorIndex == this.Colors.Length)
            {
                this.currentColorIndex = 0;
            }

            return color;
        }

        /// <summary>
        /// Colors to choose from.
        /// </summary>
        private static readonly Color ChartHistory1 = Color.FromArgb(102, 102, 102);  //previous 1

        private static readonly Color ChartHistory2 = Color.FromArgb(102, 194, 165);    //previous 2

        private static readonly Color ChartHistory3 = Color.FromArgb(231, 138, 195);    //previuos 3

        private static readonly Color ChartHistory4 = Color.FromArgb(122, 0, 122); //previous 4

        private static readonly Color ChartHistory5 = Color.FromArgb(252, 141, 98);   //previous 5

        private static readonly Color ChartHistory6 = Color.FromArgb(166, 216, 84); //previous 6

        private static readonly Color ChartHistory7 = Color.FromArgb(141, 160, 203);    //previous 7

        private static readonly Color ChartHistory8 = Color.FromArgb(204, 51, 255); //previous 8

        /// <summary>
        /// Color array
        /// </summary>
        private Color[] Colors;

        /// <summary>
        /// Index into color array
        /// </summary>
        private int currentColorIndex;

    }
}
