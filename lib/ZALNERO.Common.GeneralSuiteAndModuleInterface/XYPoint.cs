namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// A pair of values of a curve point; what X and Y mean depends on the test. MinValue gives
    /// both fields double.MinValue, so any real point compares larger.
    /// </summary>
    public struct XYPoint
    {
        public double X;

        public double Y;

        public XYPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public static XYPoint MinValue
        {
            get { return new XYPoint(double.MinValue, double.MinValue); }
        }

        public override string ToString()
        {
            return string.Format("({0:0.00},{1:0.00})", X, Y);
        }
    }
}
