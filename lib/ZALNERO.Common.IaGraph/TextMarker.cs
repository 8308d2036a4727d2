using System.Drawing;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// A text shown at a position of a chart, such as the name written next to a line curve.
    /// </summary>
    public class TextMarker : Marker
    {
        public TextMarker()
        {
            Text = string.Empty;
            TextBoxStyle = TextBoxStyle.Normal;
            Alignment = ContentAlignment.MiddleLeft;
        }

        public string Text { get; set; }

        public TextBoxStyle TextBoxStyle { get; set; }

        /// <summary>
        /// The font of the text; the chart's font where none is set.
        /// </summary>
        public Font Font { get; set; }

        protected internal override void Draw(Graphics graphics, PointF place, Font defaultFont)
        {
            GraphDrawing.DrawText(graphics, Text, Font ?? defaultFont, Color, TextBoxStyle, place, Alignment);
        }
    }
}
