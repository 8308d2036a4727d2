using System;
using System.Collections.Generic;
using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// Something a chart draws from a list of points in a coordinate system.
    /// </summary>
    public abstract class Curve : IDisposable
    {
        private IList<XYPoint> dataList = new List<XYPoint>();

        protected Curve()
        {
            Color = Color.Black;
        }

        public Color Color { get; set; }

        public CoordinateSystem CoordinateSystem { get; set; }

        /// <summary>
        /// The points of the curve, in the values of its coordinate system.
        /// </summary>
        public IList<XYPoint> DataList
        {
            get { return dataList; }
            set { dataList = value ?? new List<XYPoint>(); }
        }

        /// <summary>
        /// A hidden curve stays in its chart but is not drawn.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// The chart that made the curve or that it was added to.
        /// </summary>
        public Chart Parent { get; internal set; }

        /// <summary>
        /// Takes the curve out of its chart.
        /// </summary>
        public virtual void Dispose()
        {
            if (Parent != null && Parent.CurveExist(this))
            {
                Parent.RemoveCurve(this);
            }
        }

        /// <summary>
        /// Draws the curve into the plot area.
        /// </summary>
        protected internal abstract void Draw(Graphics graphics, RectangleF plot);

        /// <summary>
        /// The places of a list of points in the plot area, worked out from a copy of the list.
        /// </summary>
        protected PointF[] ToScreen(IList<XYPoint> points, RectangleF plot)
        {
            XYPoint[] copy = Snapshot(points);
            var result = new PointF[copy.Length];
            for (int i = 0; i < copy.Length; i++)
            {
                result[i] = CoordinateSystem.ToScreen(copy[i].X, copy[i].Y, plot);
            }
            return result;
        }

        /// <summary>
        /// A copy of a point list.
        /// </summary>
        protected static XYPoint[] Snapshot(IList<XYPoint> points)
        {
            if (points == null)
            {
                return new XYPoint[0];
            }
            var copy = new XYPoint[points.Count];
            points.CopyTo(copy, 0);
            return copy;
        }
    }
}
