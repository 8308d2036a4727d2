/*
 * Holds one point list, made with the object and never replaced; callers read and change that list
 * in place.
 */
using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// A curve's points.
    /// </summary>
    public class XYPointList
    {
        public List<XYPoint> PointList { get; } = new List<XYPoint>();
    }
}
