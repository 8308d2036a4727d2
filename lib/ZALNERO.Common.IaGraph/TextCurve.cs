/*
 * Writes one text per data point: Draw takes the points and a copy of TextLabels, chooses a font,
 * then pairs texts and points by index up to the shorter of the two lists, converts each point to
 * the screen and skips the places GraphDrawing rejects.
 */
using System.Collections.Generic;
using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// Texts drawn at points: TextLabels[i] is written at DataList[i].
    /// </summary>
    public class TextCurve : Curve
    {
        public TextCurve()
        {
            TextLabels = new List<string>();
            TextBoxStyle = TextBoxStyle.Normal;
        }

        public List<string> TextLabels { get; }

        /// <summary>
        /// The font of the texts; the chart's font where none is set.
        /// </summary>
        public Font Font { get; set; }

        public TextBoxStyle TextBoxStyle { get; set; }

        protected internal override void Draw(Graphics graphics, RectangleF plot)
        {
            XYPoint[] points = Snapshot(DataList);
            string[] texts = TextLabels.ToArray();
            // With no own font and no chart, the system default font is used.
            Font font = Font ?? (Parent != null ? Parent.Font : SystemFonts.DefaultFont);
            // Extra points or labels are ignored: with 5 points and 3 labels, only indexes 0 to 2
            // are written.
            for (int i = 0; i < points.Length && i < texts.Length; i++)
            {
                PointF place = CoordinateSystem.ToScreen(points[i].X, points[i].Y, plot);
                if (GraphDrawing.IsValid(place))
                {
                    GraphDrawing.DrawText(graphics, texts[i], font, Color, TextBoxStyle, place, ContentAlignment.BottomCenter);
                }
            }
        }
    }
}
