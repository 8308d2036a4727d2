/*
 * Turns line styles, point shapes and text boxes into GDI+ drawing calls for the chart's curves
 * and markers. The low four bits of a LineStyle pick a dash array through DashPattern, its colour
 * bits pick a grid tint, and its Line0/Line1 bits make DrawLines draw two strokes shifted sideways
 * by Offset. Every line goes through DrawSegments, which breaks the polyline wherever IsValid
 * rejects a place, so a NaN or far-off point leaves a gap instead of a stray stroke. DrawText and
 * PointMarker share Align to place a box against an anchor point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// Pens, point shapes and text boxes shared by the chart's curves, markers and axes.
    /// </summary>
    internal static class GraphDrawing
    {
        /// <summary>
        /// Keeps only the dash pattern bits; the colour bits (0x100 to 0x400) and double-line bits
        /// (0x1000 to 0x8000) all lie above it.
        /// </summary>
        private const int PatternMask = 0x0F;

        /// <summary>
        /// Whether a style draws nothing at all.
        /// </summary>
        internal static bool IsInvisible(LineStyle style)
        {
            // Masking first means a tinted style still counts, so NoLine | Grey (0x10F) gives 15
            // and is invisible.
            int pattern = (int)style & PatternMask;
            return pattern == (int)LineStyle.NoLine || pattern == (int)LineStyle.Invalid;
        }

        /// <summary>
        /// A pen of the colour, width and dash pattern of the style.
        /// </summary>
        internal static Pen CreatePen(Color color, float width, LineStyle style)
        {
            // The width is held at 0.1 or more so a zero or negative LineWidth still makes a
            // usable pen.
            var pen = new Pen(color, Math.Max(width, 0.1f));
            // Patterns with no case in DashPattern, such as Solid, get null and keep the pen's
            // default solid line.
            float[] pattern = DashPattern((int)style & PatternMask);
            if (pattern != null)
            {
                pen.DashPattern = pattern;
            }
            // GDI+ measures dash and gap lengths in pen widths, so widening ThickDot to at least 2
            // pixels makes its dots and gaps larger as well.
            if (((int)style & PatternMask) == (int)LineStyle.ThickDot)
            {
                pen.Width = Math.Max(width, 2f);
            }
            return pen;
        }

        /// <summary>
        /// The colour of a grid line of the style.
        /// </summary>
        internal static Color GridColor(LineStyle style)
        {
            // Grey is tested before MediumGray, so a style with both bits gives Gray; with
            // neither, including Gridline alone, the lightest grey is used.
            if ((style & LineStyle.Grey) != 0)
            {
                return Color.Gray;
            }
            if ((style & LineStyle.MediumGray) != 0)
            {
                return Color.FromArgb(170, 170, 170);
            }
            return Color.FromArgb(210, 210, 210);
        }

        /// <summary>
        /// Draws connected points in the style; a double-line style draws two parallel strokes.
        /// </summary>
        internal static void DrawLines(Graphics graphics, Color color, float width, LineStyle style, PointF[] points)
        {
            // Fewer than two points, a pattern of NoLine or Invalid, or a fully transparent colour
            // draws nothing.
            if (points.Length < 2 || IsInvisible(style) || color.A == 0)
            {
                return;
            }
            // Either the Solid or the Off bit turns a stroke on, so a style with only Line0 bits
            // draws a single stroke shifted to one side.
            bool line0 = (style & (LineStyle.Line0Solid | LineStyle.Line0Off)) != 0;
            bool line1 = (style & (LineStyle.Line1Solid | LineStyle.Line1Off)) != 0;
            if (!line0 && !line1)
            {
                using (Pen pen = CreatePen(color, width, style))
                {
                    DrawSegments(graphics, pen, points);
                }
                return;
            }
            // Each stroke lies 1.5 pen widths (at least 1.5 pixels) from the centre line; width 2
            // gives an offset of 3, so the strokes are 6 pixels apart.
            float offset = Math.Max(width, 1f) * 1.5f;
            if (line0)
            {
                // The Off bit makes this stroke dashed; the style's own pattern bits are not used
                // for the two strokes.
                LineStyle stroke = (style & LineStyle.Line0Off) != 0 ? LineStyle.Dash : LineStyle.Solid;
                using (Pen pen = CreatePen(color, width, stroke))
                {
                    DrawSegments(graphics, pen, Offset(points, -offset));
                }
            }
            if (line1)
            {
                LineStyle stroke = (style & LineStyle.Line1Off) != 0 ? LineStyle.Dash : LineStyle.Solid;
                using (Pen pen = CreatePen(color, width, stroke))
                {
                    DrawSegments(graphics, pen, Offset(points, offset));
                }
            }
        }

        /// <summary>
        /// Draws a point shape centred on a place.
        /// </summary>
        internal static void DrawPoint(Graphics graphics, PointType type, Color color, float size, PointF center)
        {
            // Sizes below 1 count as 1 so the shape never vanishes; size 10 at (50, 50) gives the
            // box from (45, 45) to (55, 55).
            float half = Math.Max(size, 1f) / 2f;
            var box = new RectangleF(center.X - half, center.Y - half, 2 * half, 2 * half);
            using (var brush = new SolidBrush(color))
            using (var pen = new Pen(color, 1.5f))
            {
                // Only Dot and Triangle are filled, the other shapes are outlined with a 1.5 pixel
                // pen, and a value outside the enum draws nothing.
                switch (type)
                {
                    case PointType.Dot:
                        graphics.FillEllipse(brush, box);
                        break;
                    case PointType.Circle:
                        graphics.DrawEllipse(pen, box);
                        break;
                    case PointType.Square:
                        graphics.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                        break;
                    case PointType.Diamond:
                        graphics.DrawPolygon(pen, new[]
                        {
                            new PointF(center.X, box.Top), new PointF(box.Right, center.Y),
                            new PointF(center.X, box.Bottom), new PointF(box.Left, center.Y),
                        });
                        break;
                    case PointType.Triangle:
                        graphics.FillPolygon(brush, new[]
                        {
                            new PointF(center.X, box.Top), new PointF(box.Right, box.Bottom), new PointF(box.Left, box.Bottom),
                        });
                        break;
                    case PointType.VLine:
                        graphics.DrawLine(pen, center.X, box.Top, center.X, box.Bottom);
                        break;
                }
            }
        }

        /// <summary>
        /// Draws a text in the box style, placed against a point by the alignment.
        /// </summary>
        internal static void DrawText(Graphics graphics, string text, Font font, Color color, TextBoxStyle style, PointF anchor, ContentAlignment alignment)
        {
            // Null or empty text draws nothing, not even its box.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            SizeF size = graphics.MeasureString(text, font);
            RectangleF box = Align(anchor, size, alignment);
            // Normal and NoFrame back the text with white; None and NoTextboxes draw the bare text
            // over whatever lies beneath.
            if (style == TextBoxStyle.Normal || style == TextBoxStyle.NoFrame)
            {
                graphics.FillRectangle(Brushes.White, box);
                if (style == TextBoxStyle.Normal)
                {
                    using (var pen = new Pen(color))
                    {
                        graphics.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                    }
                }
            }
            using (var brush = new SolidBrush(color))
            {
                // The text starts at the box's top-left corner, so it sits inside the background
                // filled above.
                graphics.DrawString(text, font, brush, box.Location);
            }
        }

        /// <summary>
        /// The rectangle of a size placed against a point: TopCenter hangs it below the point,
        /// BottomCenter stands it above, MiddleRight puts it left of the point and so on.
        /// </summary>
        internal static RectangleF Align(PointF anchor, SizeF size, ContentAlignment alignment)
        {
            // The horizontal and vertical placement are chosen separately, with centring as the
            // default of each; anchor (100, 50), size (40, 10) and MiddleRight give x = 60 and y =
            // 45, so the box ends at the anchor and is centred on it vertically.
            float x;
            float y;
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    x = anchor.X;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    x = anchor.X - size.Width;
                    break;
                default:
                    x = anchor.X - size.Width / 2;
                    break;
            }
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    y = anchor.Y;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = anchor.Y - size.Height;
                    break;
                default:
                    y = anchor.Y - size.Height / 2;
                    break;
            }
            return new RectangleF(x, y, size.Width, size.Height);
        }

        /// <summary>
        /// Whether a place is a drawable number (a logarithmic axis gives NaN for values it cannot show).
        /// </summary>
        internal static bool IsValid(PointF point)
        {
            // Places more than a million pixels away on either axis are rejected just like NaN and
            // infinity.
            return !float.IsNaN(point.X) && !float.IsNaN(point.Y) && !float.IsInfinity(point.X) && !float.IsInfinity(point.Y)
                && Math.Abs(point.X) < 1e6 && Math.Abs(point.Y) < 1e6;
        }

        private static void DrawSegments(Graphics graphics, Pen pen, PointF[] points)
        {
            // The run gathers consecutive valid places; an invalid one draws the run so far and
            // starts a new one.
            var run = new List<PointF>();
            foreach (PointF point in points)
            {
                if (IsValid(point))
                {
                    run.Add(point);
                    continue;
                }
                DrawRun(graphics, pen, run);
                run.Clear();
            }
            // The last run has no invalid place after it to close it, so it is drawn here.
            DrawRun(graphics, pen, run);
        }

        private static void DrawRun(Graphics graphics, Pen pen, List<PointF> run)
        {
            // A run of one place draws nothing, so a lone valid point between invalid ones leaves
            // no line, though PointsCurve still draws its shape.
            if (run.Count >= 2)
            {
                graphics.DrawLines(pen, run.ToArray());
            }
        }

        private static PointF[] Offset(PointF[] points, float offset)
        {
            var result = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                // The direction at each place comes from its two neighbours, the ends using
                // themselves as one neighbour, and the place moves along the normal (-dy, dx) by
                // the offset. For a line running left to right on screen (dx > 0, dy = 0), a
                // negative offset lowers Y, so the Line0 stroke lies above the line.
                PointF previous = points[Math.Max(i - 1, 0)];
                PointF next = points[Math.Min(i + 1, points.Length - 1)];
                float dx = next.X - previous.X;
                float dy = next.Y - previous.Y;
                float length = (float)Math.Sqrt(dx * dx + dy * dy);
                // Coinciding neighbours give no direction, and the place is left where it is.
                result[i] = length == 0 ? points[i] : new PointF(points[i].X - dy / length * offset, points[i].Y + dx / length * offset);
            }
            return result;
        }

        /// <summary>
        /// The cases 1 to 9 match the dash values in LineStyle from Dot to doubleDash; each array
        /// alternates dash and gap lengths in pen widths.
        /// </summary>
        private static float[] DashPattern(int pattern)
        {
            switch (pattern)
            {
                case 1:
                    return new[] { 1f, 2f };
                case 2:
                    return new[] { 1f, 4f };
                case 3:
                    return new[] { 1f, 1.5f };
                case 4:
                    return new[] { 5f, 3f };
                case 5:
                    return new[] { 3f, 3f };
                case 6:
                    return new[] { 9f, 4f };
                case 7:
                    return new[] { 6f, 3f, 1f, 3f };
                case 8:
                    return new[] { 6f, 3f, 1f, 3f, 1f, 3f };
                case 9:
                    return new[] { 6f, 2f, 6f, 5f };
                default:
                    return null;
            }
        }
    }
}
