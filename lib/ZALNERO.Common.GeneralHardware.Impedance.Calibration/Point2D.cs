namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// A point of a calibration curve.
    /// </summary>
    public class Point2D
    {
        /// <summary>
        /// Creates the point.
        /// </summary>
        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>Gets the x value.</summary>
        public double X { get; }

        /// <summary>Gets the y value.</summary>
        public double Y { get; }
    }
}
