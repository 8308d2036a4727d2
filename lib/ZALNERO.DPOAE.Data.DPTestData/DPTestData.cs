using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// Data of a DP test as it arrives: the point lines with the test's settings and state.
    /// </summary>
    public class DPTestData : TestData
    {
        public TestSettings Settings { get; set; }

        public TestType TestType { get; set; }

        public TestStatus TestStatus { get; set; }

        /// <summary>
        /// The instrument is adjusting the stimulus levels.
        /// </summary>
        public bool Calibrating { get; set; }

        /// <summary>
        /// The last block was rejected for noise.
        /// </summary>
        public bool Rejected { get; set; }

        /// <summary>
        /// The pressure the test was to be measured at (daPa).
        /// </summary>
        public int TargetPressure { get; set; }
    }
}
