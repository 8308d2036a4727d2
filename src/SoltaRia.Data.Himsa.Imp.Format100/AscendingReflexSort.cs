/*
 * Orders Reflex objects for sorting: null entries come before any non-null one, and non-null
 * entries go by ascending Frequency, then by ascending SignalLevel when the frequencies are equal.
 */
using System.Collections;
using System.Collections.Generic;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    internal class AscendingReflexSort : IComparer<Reflex>
    {
        public int Compare(Reflex x, Reflex y)
        {
            if (x == null)
            {
                if (y == null) { return 0; }
                else { return -1; }
            }
            // x is not null
            else if (y == null) { return 1; }
            // x is not null ,y is not null
            else
            {
                // Example: reflexes at 1000 with levels 80 and 75 sort as 75 before 80, while one
                // at 500 comes before both.
                if (x.Frequency == y.Frequency)
                {
                    return x.SignalLevel.CompareTo(y.SignalLevel);
                }
                else
                {
                    return x.Frequency.CompareTo(y.Frequency);
                }
            }
        }
    }
}
