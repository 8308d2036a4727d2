using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// A filled area between the line through DataList and the line through DataList2 (or, without
    /// DataList2, the bottom of the Y axis). The fill runs from Color at the first line to Color2 at
    /// the second; without Color2 the fill is plain Color.
    /// </summary>
    public class FilledCurve : Curve
    {
        private IList<XYPoint> dataList2 = new List<XYPoint>();
        private Color? color2;

        public Color Color2
        {
            get { return color2 ?? Color; }
            set { color2 = value; }
        }

        /// <summary>
        /// The points of the second border of the area.
        /// </summary>
        public IList<XYPoint> DataList2
        {
            get { return dataList2; }
            set { dataList2 = value ?? new List<XYPoint>(); }
        }

        protected internal override void Draw(Graphics graphics, RectangleF plot)
        {
            PointF[] first = ToScreen(DataList, plot);
            if (first.Length < 2 || (Color.A == 0 && Color2.A == 0))
            {
                return;
            }
            PointF[] second = ToScreen(DataList2, plot);
            if (second.Length == 0)
            {
                float bottom = CoordinateSystem.ToScreen(0, CoordinateSystem.YAxis.Min, plot).Y;
                second = new[] { new PointF(first[0].X, bottom), new PointF(first[first.Length - 1].X, bottom) };
            }
            var outline = new List<PointF>(first);
            for (int i = second.Length - 1; i >= 0; i--)
            {
                outline.Add(second[i]);
            }
            outline.RemoveAll(point => !GraphDrawing.IsValid(point));
            if (outline.Count < 3)
            {
                return;
            }
            float firstY = MeanY(first);
            float secondY = MeanY(second);
            if (Color == Color2 || float.IsNaN(firstY) || float.IsNaN(secondY) || System.Math.Abs(firstY - secondY) < 1)
            {
                using (var brush = new SolidBrush(Color))
                {
                    graphics.FillPolygon(brush, outline.ToArray());
                }
                return;
            }
            using (var brush = new LinearGradientBrush(new PointF(0, firstY), new PointF(0, secondY), Color, Color2))
            {
                brush.WrapMode = WrapMode.TileFlipX;
                graphics.FillPolygon(brush, outline.ToArray());
            }
        }

        private static float MeanY(PointF[] points)
        {
            float sum = 0;
            int count = 0;
            foreach (PointF point in points)
            {
                if (GraphDrawing.IsValid(point))
                {
                    sum += point.Y;
                    count++;
                }
            }
            return count == 0 ? float.NaN : sum / count;
        }
    }
}
