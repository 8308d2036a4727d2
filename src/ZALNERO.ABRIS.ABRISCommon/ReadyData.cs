/*
 * Per-ear results, for high and low, wrapped in a sample record of test progress that can be
 * copied without sharing its result object.
 */
using System;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public class ABRISTestResult
	{
        public TestResult Hi_or_both;
        public TestResult Lo;

        public ABRISTestResult(ABRISTestResult data)
        {
            this.Hi_or_both = data.Hi_or_both;
            this.Lo = data.Lo;
        }

        public ABRISTestResult()
        {
            this.Hi_or_both = TestResult.NOT_USED;
            this.Lo = TestResult.NOT_USED;
        }
	}

	public struct ReadyData
	{
		public Boolean isLow;
		public Double time;
		public Double value;
		public Int32 residual;
		public Int32 globalTestTime;
        public ABRISTestResult results;
		public int side;

		public ReadyData(ReadyData data)
		{
			this.isLow = data.isLow;
			this.time = data.time;
			this.value = data.value;
			this.residual = data.residual;
			this.globalTestTime = data.globalTestTime;
            // Builds a new result object, so changing the copy's results leaves the source
            // untouched; a source whose results is null throws here.
            this.results = new ABRISTestResult(data.results);
			this.side = data.side;
		}
	}
}
