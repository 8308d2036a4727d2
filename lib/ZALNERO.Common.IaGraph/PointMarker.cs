using System.Drawing;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// A marker drawn as a point shape.
    /// </summary>
    public class PointMarker : Marker
    {
        public PointMarker()
        {
            PointType = PointType.Dot;
            PointSize = 10;
        }

        public PointType PointType { get; set; }

        /// <summary>
        /// The size of the shape in pixels.
        /// </summary>
        public float PointSize { get; set; }

        internal override SizeF PickSize
        {
            get { return new SizeF(PointSize + 4, PointSize + 4); }
        }

        protected internal override void Draw(Graphics graphics, PointF place, Font defaultFont)
        {
            RectangleF box = GraphDrawing.Align(place, new SizeF(PointSize, PointSize), Alignment);
            GraphDrawing.DrawPoint(graphics, PointType, Color, PointSize, new PointF(box.X + box.Width / 2, box.Y + box.Height / 2));
        }
    }
}
