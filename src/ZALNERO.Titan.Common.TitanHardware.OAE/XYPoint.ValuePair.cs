using System.Xml.Serialization;

namespace ZALNERO.Titan.Common.TitanHardware.OAE
{
    /// <summary>
    /// Value pair shared by OAE results; what X and Y mean depends on the test type. MinValue gives
    /// both fields double.MinValue, so a comparison against it finds any real point larger.
    /// </summary>
    public struct XYPoint
    {
        /// <summary>
        ///     Frequency (normal) | Response Amplitude (DPOAE)
        /// </summary>
        public double X;

        /// <summary>
        ///     SNR (normal) | Stimulus Amplitude (DPOAE)
        /// </summary>
        public double Y;

        /// <param name="x">
        ///     Frequency (normal) | Response Amplitude (DPOAE)
        /// </param>
        /// <param name="y">SNR (normal) | Stimulus Amplitude (DPOAE)</param>
        public XYPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            // Both values are shown with two decimals, so (1.005,2) prints close to "(1.00,2.00)"
            // or "(1.01,2.00)" depending on binary rounding.
            return string.Format("({0:0.00},{1:0.00})", X, Y);
        }

        public static XYPoint MinValue { get { return new XYPoint(double.MinValue, double.MinValue); } }
    }
}
