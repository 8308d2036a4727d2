using System;
using System.Drawing;

namespace ZALNERO.Common.IaGraph3D
{
    /// <summary>
    /// Turns values of a 3D chart's axes into screen points: the cube is spun about its upright axis,
    /// tilted towards the viewer and drawn to scale (parallel projection).
    /// </summary>
    internal sealed class Projection
    {
        /// <summary>
        /// The height of the cube against its width and depth.
        /// </summary>
        internal const double HeightRatio = 0.6;

        private readonly double sinSpin;
        private readonly double cosSpin;
        private readonly double sinFlip;
        private readonly double cosFlip;
        private readonly double scale;
        private readonly PointF center;

        internal Projection(Axis3D xAxis, Axis3D yAxis, Axis3D zAxis, double spin, double flip, double zoom, RectangleF area)
        {
            XAxis = xAxis;
            YAxis = yAxis;
            ZAxis = zAxis;
            sinSpin = Math.Sin(spin * Math.PI / 180);
            cosSpin = Math.Cos(spin * Math.PI / 180);
            sinFlip = Math.Sin(flip * Math.PI / 180);
            cosFlip = Math.Cos(flip * Math.PI / 180);
            scale = Math.Min(area.Width, area.Height) * 0.62 * zoom;
            center = new PointF(area.Left + area.Width / 2, area.Top + area.Height / 2);
        }

        internal Axis3D XAxis { get; }

        internal Axis3D YAxis { get; }

        internal Axis3D ZAxis { get; }

        /// <summary>
        /// The cube coordinates (each from -0.5 to 0.5, the height HeightRatio of that) of axis values.
        /// </summary>
        internal Vector Cube(double x, double y, double z)
        {
            return new Vector(XAxis.ToFraction(x) - 0.5, YAxis.ToFraction(y) - 0.5, (ZAxis.ToFraction(z) - 0.5) * HeightRatio);
        }

        /// <summary>
        /// The screen point of cube coordinates.
        /// </summary>
        internal PointF Screen(Vector cube)
        {
            double spunX = cube.X * cosSpin - cube.Y * sinSpin;
            double spunY = cube.X * sinSpin + cube.Y * cosSpin;
            double up = cube.Z * cosFlip + spunY * sinFlip;
            return new PointF((float)(center.X + scale * spunX), (float)(center.Y - scale * up));
        }

        /// <summary>
        /// How far cube coordinates lie from the viewer; larger is further.
        /// </summary>
        internal double Depth(Vector cube)
        {
            double spunY = cube.X * sinSpin + cube.Y * cosSpin;
            return spunY * cosFlip - cube.Z * sinFlip;
        }

        /// <summary>
        /// The screen point of axis values.
        /// </summary>
        internal PointF Screen(double x, double y, double z)
        {
            return Screen(Cube(x, y, z));
        }

        /// <summary>
        /// A point in the cube.
        /// </summary>
        internal struct Vector
        {
            internal Vector(double x, double y, double z)
            {
                X = x;
                Y = y;
                Z = z;
            }

            internal double X { get; }

            internal double Y { get; }

            internal double Z { get; }

            internal bool IsValid
            {
                get { return !double.IsNaN(X) && !double.IsNaN(Y) && !double.IsNaN(Z) && !double.IsInfinity(X) && !double.IsInfinity(Y) && !double.IsInfinity(Z); }
            }
        }
    }
}
