/*
 * Maps each TestType onto the reflex test kinds of EReflexTestType. Tympanometry, the ETF tests,
 * Undefined and any unlisted value are all reported as undefined.
 */
namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    ///  Note, these helpers are obsolete and can be replaced with the N? versions in all structures. 
    /// </summary>
    static class TestTypeExtensions
    {
#pragma warning disable 1591
        public static EReflexTestType NoahTestType(this TestType testtype)
        {
            switch (testtype)
            {
                // Growth, fixed-intensity and the listed wideband and other measurement types all
                // count as plain reflex tests.
                case TestType.ReflexFixedIntensity:
                case TestType.ReflexGrowth:
                case TestType.SweptProbeTone:
                case TestType.Pause:
                case TestType.WideBandTympanometry:
                case TestType.WideBandAbsorbance:
                case TestType.WideBandReflex:
                case TestType.ClassificationPredictors:   return EReflexTestType.reflex;

                case TestType.ReflexDecay:    return EReflexTestType.decay;

                case TestType.ReflexLatency:  return EReflexTestType.latency;

                case TestType.Undefined:
                case TestType.Tympanometry:
                case TestType.Etf1:
                case TestType.Etf2:
                case TestType.Etf3:           return EReflexTestType.undefined;
            }
            // Reached only for values outside the named members.
            return EReflexTestType.undefined;
        }
#pragma warning restore 1591
    }
}
