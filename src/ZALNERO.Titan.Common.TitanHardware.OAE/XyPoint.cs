namespace ZALNERO.Titan.Common.TitanHardware.OAE
{
    /// <summary>
    /// Immutable point used as one spectrum sample; XmlSerializer writes its public fields X and Y.
    /// </summary>
    public readonly struct XyPoint
    {
        public XyPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public readonly double X;
        public readonly double Y;

        /// <summary>
        /// Create string containing X and Y coordinates
        /// </summary>
        public override string ToString()
        {
            // Two decimals is only for display; the serialized values keep full precision.
            return string.Format("({0:0.00},{1:0.00})", X, Y);
        }
    }
}
