/*
 * Checks the DP-gram pass/refer rule on RecordedData built in memory: Result sets up right-ear
 * settings with one F2 per entry and adds a measured test line for each point whose found value is
 * known, and the tests read Verdict or MeetsPassCriteria.
 */
using System.Linq;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace Tests.DPOAE
{
    /// <summary>
    /// The pass/refer rule a DP-gram result rests on: every mandatory F2 found and at least the
    /// minimum number of points found.
    /// </summary>
    public class DpPassReferTests
    {
        private static RecordedData Result(int minPasses, bool[] mandatory, bool?[] found)
        {
            var settings = new CommonSettings { TestType = TestType.DpGram, MinPasses = minPasses };
            var data = new RecordedData(EarSide.Right, settings);
            for (int i = 0; i < mandatory.Length; i++)
            {
                // F2 values are 1000, 2000, 3000 Hz by index; the test line carries the
                // frequency's Guid as well as its value.
                var frequency = new Frequency { Value = 1000 * (i + 1), Mandatory = mandatory[i] };
                settings.Frequencies.Add(frequency);
                // A null entry leaves its frequency without a test line, standing for a point not
                // measured.
                if (found[i].HasValue)
                {
                    data.Measured.TestLines.Add(new DPTestLine { F2 = frequency.Value, FrequencyGuid = frequency.Guid, DPFound = found[i].Value });
                }
            }

            return data;
        }

        /// <summary>
        /// In the first case the mandatory 1000 Hz and the 2000 Hz points are found, two meeting
        /// minimum 2; a minimum of 3 refers, as does a mandatory 2000 Hz not found.
        /// </summary>
        [Theory]
        [InlineData(2, new[] { true, false, false }, new[] { true, true, false }, TestStatus.ResultPass)]
        [InlineData(3, new[] { true, false, false }, new[] { true, true, false }, TestStatus.ResultRefer)]
        [InlineData(1, new[] { true, true, false }, new[] { true, false, true }, TestStatus.ResultRefer)]
        public void AResultPassesWhenEveryMandatoryPointAndEnoughPointsAreFound(int minPasses, bool[] mandatory, bool[] found, TestStatus verdict)
        {
            Assert.Equal(verdict, Result(minPasses, mandatory, found.Select(f => (bool?)f).ToArray()).Verdict());
        }

        [Fact]
        public void AMandatoryPointNotMeasuredIsReferred()
        {
            Assert.Equal(TestStatus.ResultRefer, Result(1, new[] { true, true }, new bool?[] { true, null }).Verdict());
        }

        [Fact]
        public void AResultWithoutPointsDoesNotPass()
        {
            Assert.False(Result(0, new[] { false }, new bool?[] { null }).MeetsPassCriteria());
        }
    }
}
