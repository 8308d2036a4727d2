using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// One curve of measured data: the spectrum around a DP point, or a probe check.
    /// </summary>
    public abstract class TestLine
    {
        protected TestLine()
        {
            MeasurementData = new List<XYPoint>();
        }

        /// <summary>
        /// The points of the curve (frequency in Hz, level in dB SPL).
        /// </summary>
        public List<XYPoint> MeasurementData { get; set; }
    }
}
