using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZALNERO.Common.IaGraph3D
{
    /// <summary>
    /// A line over a surface: with xSlice set, along Y at the X entry nearest SliceValue; otherwise along X
    /// at the Y entry nearest SliceValue.
    /// </summary>
    public class SurfaceLineCurve : Curve3D
    {
        private readonly SurfaceCurve surface;
        private readonly bool xSlice;

        public SurfaceLineCurve(SurfaceCurve surface, bool xSlice)
        {
            this.surface = surface;
            this.xSlice = xSlice;
            Thickness = 1;
        }

        /// <summary>
        /// The value on the sliced axis where the line runs.
        /// </summary>
        public double SliceValue { get; set; }

        /// <summary>
        /// The width of the line in pixels.
        /// </summary>
        public float Thickness { get; set; }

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
            using (var pen = new Pen(Color.Black, Thickness))
            {
                if (xSlice)
                {
                    int i = Nearest(xData, columns, SliceValue);
                    if (i >= 0)
                    {
                        DrawPath(graphics, pen, projection, rows, j => projection.Cube(xData[i], yData[j], data[i, j]));
                    }
                }
                else
                {
                    int j = Nearest(yData, rows, SliceValue);
                    if (j >= 0)
                    {
                        DrawPath(graphics, pen, projection, columns, i => projection.Cube(xData[i], yData[j], data[i, j]));
                    }
                }
            }
        }

        /// <summary>
        /// Draws the line through the cube points of indexes 0 to count-1, broken where a point is NaN.
        /// </summary>
        internal static void DrawPath(Graphics graphics, Pen pen, Projection projection, int count, Func<int, Projection.Vector> point)
        {
            var run = new List<PointF>();
            for (int k = 0; k <= count; k++)
            {
                Projection.Vector cube = k < count ? point(k) : default(Projection.Vector);
                if (k < count && cube.IsValid)
                {
                    run.Add(projection.Screen(cube));
                    continue;
                }
                if (run.Count > 1)
                {
                    graphics.DrawLines(pen, run.ToArray());
                }
                run.Clear();
            }
        }

        private static int Nearest(double[] values, int count, double value)
        {
            int best = -1;
            double distance = double.MaxValue;
            for (int k = 0; k < count; k++)
            {
                double d = Math.Abs(values[k] - value);
                if (d < distance)
                {
                    distance = d;
                    best = k;
                }
            }
            return best;
        }
    }
}
