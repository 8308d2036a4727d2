/*
 * Checks the ABRIS pass/refer rules in ResultRules with inline cases: one theory maps a curve's
 * peak percentage, time-limit flag and residual noise to a curve result; the other maps an ear's
 * two curve results and the pass/refer switch to the label shown.
 */
using Xunit;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;

namespace Tests.ABRIS
{
    public class PassReferRulesTests
    {
        [Theory]
        [InlineData(100.0, false, -1, 0, TestResult.PASS)]
        [InlineData(99.9, false, 10, 0, TestResult.UNFINISHED)]
        [InlineData(99.9, true, 10, 0, TestResult.REFER)]
        [InlineData(60.0, true, 40, 40, TestResult.REFER)]
        [InlineData(60.0, true, 41, 40, TestResult.INCOMPLETE)]
        public void ACurvePassesAt100PercentAndAtTheTimeLimitRefersOrIsIncompleteByItsResidualNoise(double maxPercent, bool timeLimitReached, int residualNoise, int residualNoiseLimit, TestResult expected)
        {
            // At the time limit, residual noise equal to its limit (40 against 40) refers while 41
            // is incomplete; before the limit, 99.9 percent stays unfinished.
            Assert.Equal(expected, ResultRules.GetCurveResult(maxPercent, timeLimitReached, residualNoise, residualNoiseLimit));
        }

        [Theory]
        [InlineData(TestResult.PASS, TestResult.NOT_USED, true, LabelStatus.PASS)]
        [InlineData(TestResult.PASS, TestResult.PASS, true, LabelStatus.PASS)]
        [InlineData(TestResult.PASS, TestResult.REFER, true, LabelStatus.REFER)]
        [InlineData(TestResult.REFER, TestResult.PASS, true, LabelStatus.REFER)]
        [InlineData(TestResult.PASS, TestResult.UNFINISHED, true, LabelStatus.MESSAGE)]
        [InlineData(TestResult.PASS, TestResult.NOT_USED, false, LabelStatus.CONDITIONAL_PASS)]
        [InlineData(TestResult.REFER, TestResult.NOT_USED, false, LabelStatus.MESSAGE)]
        public void AnEarPassesWhenBothItsCurvesPassAndShowsAVerdictOnlyWithPassReferEnabled(TestResult hiOrBoth, TestResult low, bool enablePassRefer, LabelStatus expected)
        {
            // Only the high (or both) and low results are set; a low result of NOT_USED lets the
            // high one decide, and an UNFINISHED curve gives MESSAGE even with pass/refer enabled.
            var result = new ABRISTestResult { Hi_or_both = hiOrBoth, Lo = low };

            Assert.Equal(expected, ResultRules.GetLabelStatus(result, enablePassRefer));
        }
    }
}
