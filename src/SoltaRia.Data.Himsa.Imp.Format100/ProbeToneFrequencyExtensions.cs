using System;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    // Note, these helpers are obsolete and can be replaced with the N? versions in all structures.
#pragma warning disable 1591
    static class ProbeToneFrequencyExtensions
    {
        /// <summary>
        /// Returns the probe tone in Hz; Undefined becomes the undefined marker as a short.
        /// </summary>
        public static Int16 Frequency(this ProbeToneFrequency probeToneFrequency)
        {
            switch (probeToneFrequency)
            {
                case ProbeToneFrequency.Undefined:   return (short)NoahDefinitions.UndefInt;
                case ProbeToneFrequency._226_Hz:     return 226;
                case ProbeToneFrequency._678_Hz:     return 678;
                case ProbeToneFrequency._800_Hz:     return 800;
                case ProbeToneFrequency._1000_Hz:    return 1000;
            }
            // Unlike the other helpers, an unlisted value throws rather than giving undefined.
            throw new ArgumentOutOfRangeException("probeToneFrequency");
        }
    }
#pragma warning restore 1591
}
