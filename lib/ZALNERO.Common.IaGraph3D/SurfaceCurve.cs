using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.IaGraph3D
{
    /// <summary>
    /// A surface over an X by Y grid: Data[i, j] is the Z value at XData[i], YData[j]. It is drawn as a
    /// projected mesh whose cells are coloured by their height through the chart's colour mapping.
    /// Cells with a NaN corner are left out.
    /// </summary>
    public class SurfaceCurve : Curve3D
    {
        /// <summary>
        /// The largest number of mesh cells drawn along each side; denser data is drawn in steps.
        /// </summary>
        private const int MaxCellsPerSide = 64;

        /// <summary>
        /// The colours the surface heights run through from ZAxis Min to Max, until the chart maps others.
        /// </summary>
        private static readonly Color[] DefaultColors =
        {
            Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Blue, Color.Indigo, Color.Violet,
        };

        public SurfaceCurve()
        {
            Colors = DefaultColors;
        }

        public double[] XData { get; set; }

        public double[] YData { get; set; }

        public double[,] Data { get; set; }

        /// <summary>
        /// The colour ramp set by Chart3dControl.SetColorMapping.
        /// </summary>
        internal Color[] Colors { get; set; }

        /// <summary>
        /// Tells the chart that the data arrays changed, so it draws the surface anew.
        /// </summary>
        public void TriggerDataSetupUpdate()
        {
            if (Parent != null)
            {
                Parent.Redraw();
            }
        }

        /// <summary>
        /// The colour of a height, as a share (0 to 1) of the Z range.
        /// </summary>
        internal Color ColorAt(double fraction)
        {
            Color[] ramp = Colors;
            if (ramp == null || ramp.Length == 0)
            {
                return Color.Gray;
            }
            if (double.IsNaN(fraction))
            {
                return ramp[0];
            }
            double place = Math.Max(0, Math.Min(1, fraction)) * (ramp.Length - 1);
            int low = (int)Math.Floor(place);
            int high = Math.Min(low + 1, ramp.Length - 1);
            double share = place - low;
            Color a = ramp[low];
            Color b = ramp[high];
            return Color.FromArgb(
                (int)(a.A + (b.A - a.A) * share), (int)(a.R + (b.R - a.R) * share),
                (int)(a.G + (b.G - a.G) * share), (int)(a.B + (b.B - a.B) * share));
        }

        /// <summary>
        /// The number of X and Y entries that the arrays all hold.
        /// </summary>
        internal bool GetSize(out int columns, out int rows)
        {
            double[] xData = XData;
            double[] yData = YData;
            double[,] data = Data;
            columns = 0;
            rows = 0;
            if (xData == null || yData == null || data == null)
            {
                return false;
            }
            columns = Math.Min(xData.Length, data.GetLength(0));
            rows = Math.Min(yData.Length, data.GetLength(1));
            return columns > 1 && rows > 1;
        }

        internal override void Draw(Graphics graphics, Projection projection)
        {
            int columns;
            int rows;
            if (!GetSize(out columns, out rows))
            {
                return;
            }
            double[] xData = XData;
            double[] yData = YData;
            double[,] data = Data;
            int stepX = Math.Max(1, (int)Math.Ceiling((columns - 1) / (double)MaxCellsPerSide));
            int stepY = Math.Max(1, (int)Math.Ceiling((rows - 1) / (double)MaxCellsPerSide));
            var cells = new List<Cell>();
            for (int i = 0; i < columns - 1; i += stepX)
            {
                int nextI = Math.Min(i + stepX, columns - 1);
                for (int j = 0; j < rows - 1; j += stepY)
                {
                    int nextJ = Math.Min(j + stepY, rows - 1);
                    var corners = new[]
                    {
                        projection.Cube(xData[i], yData[j], data[i, j]),
                        projection.Cube(xData[nextI], yData[j], data[nextI, j]),
                        projection.Cube(xData[nextI], yData[nextJ], data[nextI, nextJ]),
                        projection.Cube(xData[i], yData[nextJ], data[i, nextJ]),
                    };
                    if (!corners[0].IsValid || !corners[1].IsValid || !corners[2].IsValid || !corners[3].IsValid)
                    {
                        continue;
                    }
                    double height = (data[i, j] + data[nextI, j] + data[nextI, nextJ] + data[i, nextJ]) / 4;
                    double depth = 0;
                    var points = new PointF[4];
                    for (int k = 0; k < 4; k++)
                    {
                        depth += projection.Depth(corners[k]);
                        points[k] = projection.Screen(corners[k]);
                    }
                    cells.Add(new Cell(points, depth, ColorAt(projection.ZAxis.ToFraction(height))));
                }
            }
            cells.Sort((a, b) => b.Depth.CompareTo(a.Depth));
            foreach (Cell cell in cells)
            {
                using (var brush = new SolidBrush(cell.Color))
                using (var pen = new Pen(ControlPaint.Dark(cell.Color), 1))
                {
                    graphics.FillPolygon(brush, cell.Points);
                    graphics.DrawPolygon(pen, cell.Points);
                }
            }
        }

        /// <summary>
        /// A projected mesh cell with its distance from the viewer and colour.
        /// </summary>
        private sealed class Cell
        {
            internal Cell(PointF[] points, double depth, Color color)
            {
                Points = points;
                Depth = depth;
                Color = color;
            }

            internal PointF[] Points { get; }

            internal double Depth { get; }

            internal Color Color { get; }
        }
    }
}
