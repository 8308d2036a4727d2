using System;
using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// A curve drawn as a bar for each point of DataList, standing on the Y value of the point of
    /// DataList2 with the same index, or on zero (held in the Y range).
    /// </summary>
    public class BarCurve : FilledCurve
    {
        public BarCurve()
        {
            BarWidth = 10;
        }

        /// <summary>
        /// The width of a bar in pixels.
        /// </summary>
        public float BarWidth { get; set; }

        protected internal override void Draw(Graphics graphics, RectangleF plot)
        {
            XYPoint[] tops = Snapshot(DataList);
            XYPoint[] bases = Snapshot(DataList2);
            Axis yAxis = CoordinateSystem.YAxis;
            double low = Math.Min(yAxis.Min, yAxis.Max);
            double high = Math.Max(yAxis.Min, yAxis.Max);
            using (var brush = new SolidBrush(Color))
            {
                for (int i = 0; i < tops.Length; i++)
                {
                    double baseValue = i < bases.Length ? bases[i].Y : Math.Max(low, Math.Min(high, 0));
                    PointF top = CoordinateSystem.ToScreen(tops[i].X, tops[i].Y, plot);
                    PointF foot = CoordinateSystem.ToScreen(tops[i].X, baseValue, plot);
                    if (!GraphDrawing.IsValid(top) || !GraphDrawing.IsValid(foot))
                    {
                        continue;
                    }
                    float y = Math.Min(top.Y, foot.Y);
                    graphics.FillRectangle(brush, top.X - BarWidth / 2, y, BarWidth, Math.Abs(foot.Y - top.Y));
                }
            }
        }
    }
}
