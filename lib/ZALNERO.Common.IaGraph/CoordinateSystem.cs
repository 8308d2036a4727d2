using System;
using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// An X and a Y axis that together turn data values into places in a chart's plot area.
    /// Curves and markers that share one coordinate system share its scales.
    /// </summary>
    public class CoordinateSystem
    {
        public CoordinateSystem()
        {
            XAxis = new Axis();
            YAxis = new Axis();
        }

        /// <summary>
        /// The X axis; coordinate systems given the same axis object share its scale and labels.
        /// </summary>
        public Axis XAxis { get; set; }

        /// <summary>
        /// The Y axis; coordinate systems given the same axis object share its scale and labels.
        /// </summary>
        public Axis YAxis { get; set; }

        /// <summary>
        /// The plot area the coordinate system was last laid out or drawn in (empty before either).
        /// </summary>
        public Rectangle LastCoordRect { get; internal set; }

        /// <summary>
        /// The screen point of a value pair in the plot area last drawn.
        /// </summary>
        public Point ToScreen(XYPoint point)
        {
            PointF screen = ToScreen(point.X, point.Y, LastCoordRect);
            return new Point((int)Math.Round(screen.X), (int)Math.Round(screen.Y));
        }

        /// <summary>
        /// The value pair at a screen point of the plot area last drawn.
        /// </summary>
        public XYPoint FromScreen(Point point)
        {
            return FromScreen(point, LastCoordRect);
        }

        /// <summary>
        /// The place of a value pair in the given plot area; NaN where it has none.
        /// </summary>
        internal PointF ToScreen(double x, double y, RectangleF plot)
        {
            double fx = XAxis.ToFraction(x);
            double fy = YAxis.ToFraction(y);
            return new PointF((float)(plot.Left + fx * plot.Width), (float)(plot.Bottom - fy * plot.Height));
        }

        /// <summary>
        /// The value pair at a place in the given plot area.
        /// </summary>
        internal XYPoint FromScreen(PointF point, RectangleF plot)
        {
            double fx = plot.Width == 0 ? 0 : (point.X - plot.Left) / plot.Width;
            double fy = plot.Height == 0 ? 0 : (plot.Bottom - point.Y) / plot.Height;
            return new XYPoint(XAxis.FromFraction(fx), YAxis.FromFraction(fy));
        }
    }
}
