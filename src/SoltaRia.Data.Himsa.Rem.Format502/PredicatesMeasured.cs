/*
 * Builds filter predicates for selecting measured and calculated test records, typically for use
 * with LINQ queries. The measured filters match on the wrapper's TestType, and some overloads also
 * require Measured.InputLevel to fall within an inclusive range. The calculated filters accept
 * only records whose DataOrigin is TargetData and whose TestType string is exactly four characters
 * long with a particular final letter.
 */
namespace SoltaRia.Data.Himsa.Rem.Format502
{
    using System;
    using ProprietaryDataReaders;

    static class PredicatesMeasured
    {
        /// <summary>
        /// The parameterless overloads, such as this one, accept a test at any input level.
        /// </summary>
        static internal Func<MeasuredWrapper, bool> Rear()
        {
            return (MeasuredWrapper test) => test.TestType == TestType.REAR;
        }

        static internal Func<MeasuredWrapper, bool> Vsmp()
        {
            return (MeasuredWrapper test) => test.TestType == TestType.SpeechMap;
        }

        static internal Func<MeasuredWrapper, bool> Reur()
        {
            return (MeasuredWrapper test) => test.TestType == TestType.REUR;
        }

        static internal Func<MeasuredWrapper, bool> Reor()
        {
            return (MeasuredWrapper test) => test.TestType == TestType.REOR;
        }

        static internal Func<MeasuredWrapper, bool> Recd()
        {
            return (MeasuredWrapper test) => test.TestType == TestType.RECD;
        }

        /// <summary>
        /// Both bounds are inclusive: with 50 and 65, levels 50 and 65 match and 66 does not. If
        /// the minimum exceeds the maximum, no test matches.
        /// </summary>
        static internal Func<MeasuredWrapper, bool> Rear(int minInputLevel, int maxInputlevel)
        {
            return (MeasuredWrapper test) => test.TestType == TestType.REAR && test.Measured.InputLevel >= minInputLevel && test.Measured.InputLevel <= maxInputlevel;
        }

        static internal Func<MeasuredWrapper, bool> Vsmp(int minInputLevel, int maxInputlevel)
        {
            return (MeasuredWrapper test) => test.TestType == TestType.SpeechMap && test.Measured.InputLevel >= minInputLevel && test.Measured.InputLevel <= maxInputlevel;
        }

        static internal Func<MeasuredWrapper, bool> Reig(int minInputLevel, int maxInputlevel)
        {
            return (MeasuredWrapper test) => test.TestType == TestType.REIG && test.Measured.InputLevel >= minInputLevel && test.Measured.InputLevel <= maxInputlevel;
        }

        /// <summary>
        /// Selects target data whose test type string ends in "R", apart from any measured data.
        /// </summary>
        static internal Func<Calculated, bool> TargetAndResponse()
        {
            return (Calculated target) =>
            {
                if (target.DataOrigin != DataOrigin.TargetData)
                {
                    return false;
                }

                var testType = target.TestType;
                // Only four-character codes qualify, so "REAR" passes while "REA" or "REARX" are
                // rejected before the final letter is checked.
                if (testType.Length != 4)
                {
                    return false;
                }

                if (testType.EndsWith("R"))
                {
                    return true;
                }

                return false;
            };
        }

        /// <summary>
        /// Works like TargetAndResponse but requires the final letter "G", so the two filters never
        /// select the same record.
        /// </summary>
        static internal Func<Calculated, bool> TargetAndGain()
        {
            return (Calculated target) =>
            {
                if (target.DataOrigin != DataOrigin.TargetData)
                {
                    return false;
                }

                var testType = target.TestType;
                if (testType.Length != 4)
                {
                    return false;
                }

                if (testType.EndsWith("G"))
                {
                    return true;
                }

                return false;
            };
        }
    }
}
