using System.Drawing;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// A curve drawn as a shape at each point, joined by a line unless LineVisible is cleared.
    /// </summary>
    public class PointsCurve : Curve
    {
        public PointsCurve()
        {
            PointType = PointType.Dot;
            PointSize = 5;
            LineVisible = true;
        }

        public PointType PointType { get; set; }

        /// <summary>
        /// The size of a point shape in pixels.
        /// </summary>
        public float PointSize { get; set; }

        public bool LineVisible { get; set; }

        /// <summary>
        /// Tells the chart that the points changed, so it draws them anew.
        /// </summary>
        public void DataChanged()
        {
            if (Parent != null)
            {
                Parent.UpdateUi();
            }
        }

        protected internal override void Draw(Graphics graphics, RectangleF plot)
        {
            PointF[] points = ToScreen(DataList, plot);
            if (LineVisible)
            {
                GraphDrawing.DrawLines(graphics, Color, 1, LineStyle.Solid, points);
            }
            foreach (PointF point in points)
            {
                if (GraphDrawing.IsValid(point))
                {
                    GraphDrawing.DrawPoint(graphics, PointType, Color, PointSize, point);
                }
            }
        }
    }
}
