using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// What was measured in one ear by one test: the point lines, the status the test ended with,
    /// the probe fit, the time it took and the pressures it was measured at.
    /// </summary>
    public class MeasuredData
    {
        public MeasuredData()
        {
            TestLines = new List<DPTestLine>();
        }

        public EarSide Earside { get; set; }

        /// <summary>
        /// One line per measured point (the last measurement of each point), stored as TestLine
        /// elements.
        /// </summary>
        [XmlArrayItem("TestLine")]
        public List<DPTestLine> TestLines { get; set; }

        /// <summary>
        /// The test's status word (see DPCommon.TestStatus).
        /// </summary>
        public int TestStatus { get; set; }

        /// <summary>
        /// How well the probe fitted (from the instrument's probe check).
        /// </summary>
        public int ProbeCorrelation { get; set; }

        public DateTime StartTime { get; set; }

        [XmlIgnore]
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Duration in seconds, as stored.
        /// </summary>
        public double DurationSeconds
        {
            get => Duration.TotalSeconds;
            set => Duration = TimeSpan.FromSeconds(value);
        }

        /// <summary>
        /// The pressure the test was to be measured at (daPa).
        /// </summary>
        public int TargetPressure { get; set; }

        /// <summary>
        /// The pressure the test was measured at (daPa).
        /// </summary>
        public int PeakPressure { get; set; }

        /// <summary>
        /// The test was started without waiting for the probe to be in the ear.
        /// </summary>
        public bool ForcedStart { get; set; }
    }
}
