using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// Data a test hands on while it runs: the curves that arrived and the ear, with the ear
    /// canal pressure they were measured at.
    /// </summary>
    public abstract class TestData
    {
        protected TestData()
        {
            DataSet = new List<TestLine>();
        }

        /// <summary>
        /// The curves, in the order they were added.
        /// </summary>
        public List<TestLine> DataSet { get; }

        public EarSide EarSide { get; set; }

        /// <summary>
        /// The ear canal pressure (daPa).
        /// </summary>
        public int Pressure { get; set; }

        public void Add(TestLine line)
        {
            DataSet.Add(line);
        }
    }
}
