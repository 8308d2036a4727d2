namespace Zalnero.DataConverter.ClonedDependencies.GeneralSuiteAndModulesInterfaces
{
    /// <summary>
    /// One point of a legacy curve.
    /// </summary>
    internal class XYPoint
    {
        public XYPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }
}
