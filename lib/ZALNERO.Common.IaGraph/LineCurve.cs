using System.Drawing;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// A curve drawn as a line through its points, with an optional text marker (its name) beside it.
    /// </summary>
    public class LineCurve : Curve
    {
        public LineCurve()
        {
            LineWidth = 1;
            LineStyle = LineStyle.Solid;
            CurveTextMarker = new TextMarker();
        }

        public float LineWidth { get; set; }

        public LineStyle LineStyle { get; set; }

        /// <summary>
        /// The text drawn at its own position in the curve's coordinate system when TextMarkerVisible is set.
        /// </summary>
        public TextMarker CurveTextMarker { get; }

        public bool TextMarkerVisible { get; set; }

        protected internal override void Draw(Graphics graphics, RectangleF plot)
        {
            GraphDrawing.DrawLines(graphics, Color, LineWidth, LineStyle, ToScreen(DataList, plot));
            if (TextMarkerVisible && !CurveTextMarker.Hidden)
            {
                PointF place = CoordinateSystem.ToScreen(CurveTextMarker.Position.X, CurveTextMarker.Position.Y, plot);
                if (GraphDrawing.IsValid(place))
                {
                    CurveTextMarker.Draw(graphics, place, Parent != null ? Parent.Font : SystemFonts.DefaultFont);
                }
            }
        }
    }
}
