using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// Turns stored point lists into the lists a curve draws.
    /// </summary>
    public static class ListExtension
    {
        /// <summary>
        /// A list of its own with the points of <paramref name="points"/>, so the curve does not
        /// share (and change) the test's list; empty for null.
        /// </summary>
        public static IList<XYPoint> Convert(IEnumerable<XYPoint> points)
        {
            return points == null ? new List<XYPoint>() : new List<XYPoint>(points);
        }
    }
}
