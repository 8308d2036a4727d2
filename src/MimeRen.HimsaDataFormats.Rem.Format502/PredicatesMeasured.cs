namespace MimeRen.HimsaDataFormats.Rem.Format502
{
   using System;

   using MimeRen.HimsaDataFormats.Rem.Format502.ProprietaryDataReaders;

    /// <summary>
    /// Class that defines the predicates for use in using <see cref="Array.Find"/> style method.
    /// </summary>
    static internal class PredicatesMeasured
    {
        #region Type selection only

        /// <summary>
        /// Select REAR *.
        /// </summary>
        /// <returns><see cref="Func{MeasuredWrapper, Boolean}"/></returns>
        static internal Func<MeasuredWrapper, bool> Rear()
        {
            // Type-only selection takes every REAR record at any input level.
            return (test) => { return test.TestType == TestType.REAR; };
        }

        /// <summary>
        /// Select SpeechMap *.
        /// </summary>
        /// <returns><see cref="Func{MeasuredWrapper, Boolean}"/></returns>
        static internal Func<MeasuredWrapper, bool> Vsmp()
        {
            return (test) => { return test.TestType == TestType.SpeechMap; };
        }

        /// <summary>
        /// Select REUR *.
        /// </summary>
        /// <returns><see cref="Func{MeasuredWrapper, Boolean}"/></returns>
        static internal Func<MeasuredWrapper, bool> Reur()
        {
            return (test) => { return test.TestType == TestType.REUR; };
        }

        /// <summary>
        /// Select REOR *.
        /// </summary>
        /// <returns><see cref="Func{MeasuredWrapper, Boolean}"/></returns>
        static internal Func<MeasuredWrapper, bool> Reor()
        {
            return (test) => { return test.TestType == TestType.REOR; };
        }

        /// <summary>
        /// Select RECD *.
        /// </summary>
        /// <returns><see cref="Func{MeasuredWrapper, Boolean}"/></returns>
        static internal Func<MeasuredWrapper, bool> Recd()
        {
            return (test) => { return test.TestType == TestType.RECD; };
        }

        #endregion

        #region Type and inputlevel selection

        /// <summary>
        /// Select REAR, depending on input level.
        /// </summary>
        /// <param name="minInputLevel">Minimal input level.</param>
        /// <param name="maxInputlevel">Maximal input level.</param>
        /// <returns><see cref="Func{MeasuredWrapper, Boolean}"/></returns>
        static internal Func<MeasuredWrapper, bool> Rear(int minInputLevel, int maxInputlevel)
        {
            // Both bounds are inclusive: with minInputLevel 50 and maxInputlevel 80, records at 50
            // and 80 both match. When min is greater than max, no record matches.
            return (test) => { return test.TestType == TestType.REAR && test.Measured.InputLevel >= minInputLevel && test.Measured.InputLevel <= maxInputlevel; };
        }

        /// <summary>
        /// Select SpeechMap, depending on input level.
        /// </summary>
        /// <param name="minInputLevel">Minimal input level.</param>
        /// <param name="maxInputlevel">Maximal input level.</param>
        /// <returns><see cref="Func{MeasuredWrapper, Boolean}"/></returns>
        static internal Func<MeasuredWrapper, bool> Vsmp(int minInputLevel, int maxInputlevel)
        {
            // Bounds are inclusive, as for Rear. Test.Measured is dereferenced only after the type
            // matches, so records of other types may have a null Measured.
            return (test) => { return test.TestType == TestType.SpeechMap && test.Measured.InputLevel >= minInputLevel && test.Measured.InputLevel <= maxInputlevel; };
        }

        /// <summary>
        /// Select REIG, depending on input level.
        /// </summary>
        /// <param name="minInputLevel">Minimal input level.</param>
        /// <param name="maxInputlevel">Maximal input level.</param>
        /// <returns><see cref="Func{MeasuredWrapper, Boolean}"/></returns>
        static internal Func<MeasuredWrapper, bool> Reig(int minInputLevel, int maxInputlevel)
        {
            // REIG is only selected here with an input-level range; unlike the other types it has
            // no type-only predicate.
            return (test) => { return test.TestType == TestType.REIG && test.Measured.InputLevel >= minInputLevel && test.Measured.InputLevel <= maxInputlevel; };
        }

        #endregion

        #region Target 

        /// <summary>
        /// Select response TARGET *.
        /// </summary>
        /// <returns><see cref="Func{Calculated, Boolean}"/></returns>
        static internal Func<Calculated, bool> TargetAndResponse()
        {
            // Picks prescription target curves that describe a response: only records whose
            // DataOrigin is TargetData, whose TestType string is exactly four characters and ends
            // in "R". Anything else, including measured or other calculated data, is rejected.
            return (target) => {
                if (target.DataOrigin != DataOrigin.TargetData)
                {
                    return false;
                }

                string test = target.TestType;
                // The length check comes before the suffix check so that a string of any other
                // length ending in "R" is not taken as a response target. TestType is read without
                // a null check, so a null value throws here.
                if (test.Length != 4)
                {
                    return false;
                }

                // EndsWith with a string argument uses culture-sensitive comparison; only the last
                // character decides between a response curve and a gain curve.
                if (test.EndsWith("R"))
                {
                    return true;
                }

                return false;
            };
        }

        /// <summary>
        /// Select gain TARGET *.
        /// </summary>
        /// <returns><see cref="Func{Calculated, Boolean}"/></returns>
        static internal Func<Calculated, bool> TargetAndGain()
        {
            // Same rules as TargetAndResponse, except the fourth character must be "G", so a given
            // record matches at most one of the two predicates.
            return (target) => {
                if (target.DataOrigin != DataOrigin.TargetData)
                {
                    return false;
                }

                string test = target.TestType;
                if (test.Length != 4)
                {
                    return false;
                }

                if (test.EndsWith("G"))
                {
                    return true;
                }

                return false;
            };
        }
        #endregion
    }
}
