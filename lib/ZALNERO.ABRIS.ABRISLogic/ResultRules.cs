using System.Drawing;
using ZALNERO.ABRIS.ABRISCommon;

namespace ZALNERO.ABRIS.ABRISLogic
{
    /// <summary>
    /// The screening rules: a detection curve passes once it reaches 100 percent; at the time
    /// limit a curve that has not passed refers, unless a residual noise limit is set and the
    /// noise stayed above it (incomplete); a test stopped before either is unfinished. An ear
    /// passes when its high (or only) curve passes and its low curve, when used, passes too.
    /// </summary>
    public static class ResultRules
    {
        /// <summary>
        /// The detection in percent at which a curve passes.
        /// </summary>
        public const double PassPercent = 100;

        /// <summary>
        /// The result of a curve from its highest detection so far and how the test stands.
        /// </summary>
        public static TestResult GetCurveResult(double maxPercent, bool timeLimitReached, int residualNoise, int residualNoiseLimit)
        {
            if (maxPercent >= PassPercent)
            {
                return TestResult.PASS;
            }

            if (!timeLimitReached)
            {
                return TestResult.UNFINISHED;
            }

            if (residualNoiseLimit > 0 && residualNoise > residualNoiseLimit)
            {
                return TestResult.INCOMPLETE;
            }

            return TestResult.REFER;
        }

        /// <summary>
        /// The label an ear's result is shown with. Without pass/refer enabled no verdict is shown:
        /// a passed ear reads as a conditional pass and any other as a message.
        /// </summary>
        public static LabelStatus GetLabelStatus(ABRISTestResult result, bool enablePassRefer)
        {
            bool lowPassed = result.Lo == TestResult.PASS || result.Lo == TestResult.NOT_USED;
            if (result.Hi_or_both == TestResult.PASS && lowPassed)
            {
                return enablePassRefer ? LabelStatus.PASS : LabelStatus.CONDITIONAL_PASS;
            }

            if (enablePassRefer && (result.Hi_or_both == TestResult.REFER || result.Lo == TestResult.REFER))
            {
                return LabelStatus.REFER;
            }

            return LabelStatus.MESSAGE;
        }

        /// <summary>
        /// The colour of a label; a message has none (empty).
        /// </summary>
        public static Color GetColor(LabelStatus status)
        {
            switch (status)
            {
                case LabelStatus.PASS:
                    return ABRISConstants.PassColor;
                case LabelStatus.REFER:
                    return ABRISConstants.ReferColor;
                case LabelStatus.CONDITIONAL_PASS:
                    return ABRISConstants.ConditionalPassColor;
                default:
                    return Color.Empty;
            }
        }
    }
}
