/*
 * Draws lines over a SurfaceCurve's mesh. Each index in XIndexes gives a path through all rows at
 * that column, and each index in YIndexes gives a path through all columns at that row, with
 * points projected from the surface's own data. The sizes come from the surface's GetSize.
 * Out-of-range indexes are skipped, and nothing is drawn when the surface is missing or smaller
 * than 2 by 2.
 */
using System.Drawing;

namespace ZALNERO.Common.IaGraph3D
{
    /// <summary>
    /// Grid lines drawn over a surface: along Y at the X entries XIndexes names and along X at the Y
    /// entries YIndexes names, following the surface's heights.
    /// </summary>
    public class GridCurve : Curve3D
    {
        /// <summary>
        /// May be null; then Draw returns without drawing.
        /// </summary>
        private readonly SurfaceCurve surface;

        public GridCurve(SurfaceCurve surface)
        {
            this.surface = surface;
        }

        public int[] XIndexes { get; set; }

        public int[] YIndexes { get; set; }

        internal override void Draw(Graphics graphics, Projection projection)
        {
            int columns;
            int rows;
            if (surface == null || !surface.GetSize(out columns, out rows))
            {
                return;
            }
            double[] xData = surface.XData;
            double[] yData = surface.YData;
            double[,] data = surface.Data;
            // Translucent black (alpha 110), so the surface colours show through.
            using (var pen = new Pen(Color.FromArgb(110, Color.Black), 1))
            {
                if (XIndexes != null)
                {
                    foreach (int i in XIndexes)
                    {
                        // Indexes are checked against the smallest size that all the arrays share.
                        if (i < 0 || i >= columns)
                        {
                            continue;
                        }
                        SurfaceLineCurve.DrawPath(graphics, pen, projection, rows, j => projection.Cube(xData[i], yData[j], data[i, j]));
                    }
                }
                if (YIndexes != null)
                {
                    foreach (int j in YIndexes)
                    {
                        if (j < 0 || j >= rows)
                        {
                            continue;
                        }
                        SurfaceLineCurve.DrawPath(graphics, pen, projection, columns, i => projection.Cube(xData[i], yData[j], data[i, j]));
                    }
                }
            }
        }
    }
}
