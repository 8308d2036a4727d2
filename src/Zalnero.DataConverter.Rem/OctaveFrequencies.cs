/*
 * Read-only list of 201 ascending frequencies in Hz, from 63 to 20000 in steps of one
 * twenty-fourth of an octave, so index 24 is 125 and index 48 is 250. FindClosestIndex and
 * FindClosestFrequency snap a frequency onto this grid at 24, 12, 6 or 3 points per octave. They
 * do this by rounding to indices that are multiples of the matching stride. Because the array is
 * sorted, every lookup uses binary search. The single shared instance exposes the array through
 * IList, and all members that would change it throw NotSupportedException.
 */
using System;

namespace Zalnero.DataConverter.Rem
{
    /// <summary>
    /// Implementation of IList interface for defined octave frequencies.
    /// </summary>
    internal class OctaveFrequencies : System.Collections.Generic.IList<int>
    {
        /// <summary>
        /// Index 16 holds 100 Hz and index 176 holds 10000 Hz.
        /// </summary>
        internal const int DefaultStartIndex = 16;
        internal const int DefaultEndIndex = 176;
        /// <summary>
        /// 25 rows of eight entries plus the final 20000 gives 201.
        /// </summary>
        internal const int Count = 201;
        internal readonly int[] FrequencyArray =
            new int[]
			{63, 65, 67, 69, 71, 73, 75, 77,
			80, 82, 84, 87, 89, 92, 94, 97,
			100, 103, 106, 109, 112, 115, 119, 122,
			125, 130, 133, 137, 141, 145, 150, 154,
			160, 163, 168, 173, 178, 183, 188, 194,
			200, 205, 211, 218, 224, 230, 237, 244,
			250, 259, 266, 274, 282, 290, 299, 307,
			315, 325, 335, 345, 355, 365, 376, 387,
			400, 410, 422, 434, 447, 460, 473, 487,
			500, 520, 530, 550, 560, 580, 600, 610,
			630, 650, 670, 690, 710, 730, 750, 770,
			800, 820, 840, 870, 890, 920, 940, 970,
			1000, 1030, 1060, 1090, 1120, 1150, 1190, 1220,
			1250, 1300, 1330, 1370, 1410, 1450, 1500, 1540,
			1600, 1630, 1680, 1730, 1780, 1830, 1880, 1940,
			2000, 2050, 2110, 2180, 2240, 2300, 2370, 2440,
			2500, 2590, 2660, 2740, 2820, 2900, 3000, 3070,
			3150, 3250, 3350, 3450, 3550, 3650, 3760, 3870,
			4000, 4100, 4220, 4340, 4470, 4600, 4730, 4870,
			5000, 5200, 5300, 5500, 5600, 5800, 6000, 6100,
			6300, 6500, 6700, 6900, 7100, 7300, 7500, 7700,
			8000, 8200, 8400, 8700, 9000, 9200, 9400, 9700,
			10000, 10300, 10600, 10900, 11200, 11500, 11900, 12200,
			12500, 13000, 13300, 13700, 14000, 14500, 15000, 15400,
			16000, 16300, 16800, 17300, 18000, 18300, 18800, 19400, 20000};

        #region Constructors

        /// <summary>
        /// Singleton instance, required due to contruction of frequency array.
        /// </summary>
        internal static readonly OctaveFrequencies Instance = new OctaveFrequencies();

        private OctaveFrequencies()
        {
        }
        #endregion

        #region Operations
        /// <summary>
        /// BinarySearch gives an exact match index or the complement of the insertion point. That
        /// index is rounded up to a multiple of the stride, and the caller's value is compared with
        /// the grid points at index and index minus step; a tie goes to the upper one. Example:
        /// 1100 at resolution 3 (step 8) gives insertion point 100, rounded to 104 (1250), with
        /// lower index 96 (1000). Since 150 &gt; 100, the method returns 96. Values below 63 return
        /// 0, and values above 20000 run past the array end and throw IndexOutOfRangeException.
        /// </summary>
        internal int FindClosestIndex(int frequency, int resolution)
        {
            int index = Array.BinarySearch(FrequencyArray, frequency);
            int step = GetStep(resolution);
            if (index < 0)
            {
                index = ~index;
            }
            // Advance to the next index that is at the correct resolution
            if ((index % step) != 0)
            {
                index += step - (index % step);
            }
            if (index == 0)
            {
                return 0;
            }
            int upper = FrequencyArray[index];
            int lower = FrequencyArray[index - step];
            if ((upper - frequency) <= (frequency - lower))
            {
                return index;
            }
            return index - step;
        }

        /// <summary>
        /// Same walk as FindClosestIndex, but it returns the frequency. Example: 1100 at resolution
        /// 12 (step 2) gives insertion point 100, which is already even, so upper is 1120 and lower
        /// is 1060. Since 20 &lt;= 40, the result is 1120.
        /// </summary>
        internal int FindClosestFrequency(int frequency, int resolution)
        {
            int index = Array.BinarySearch(FrequencyArray, frequency);
            int step = GetStep(resolution);
            if (index < 0)
            {
                index = ~index;
            }
            // Advance to the next index that is at the correct resolution
            if ((index % step) != 0)
            {
                index += step - (index % step);
            }
            if (index == 0)
            {
                return FrequencyArray[0];
            }
            int upper = FrequencyArray[index];
            int lower = FrequencyArray[index - step];
            if ((upper - frequency) <= (frequency - lower))
            {
                return upper;
            }
            return lower;
        }

        /// <summary>
        /// Turns points per octave into an array stride equal to 24 divided by the resolution; any
        /// other resolution throws ArgumentException.
        /// </summary>
        internal int GetStep(Int32 resolution)
        {
            switch (resolution)
            {
                case 24: return 1;
                case 12: return 2;
                case 6: return 4;
                case 3: return 8;
                default: throw new ArgumentException("");
            }
        }
        #endregion

        #region Implementation of IList<int>

        /// <summary>
        /// For an absent item this returns a negative value, the complement of its insertion point;
        /// for example, 64 gives ~1, which is -2.
        /// </summary>
        public int IndexOf(int item)
        {
            return Array.BinarySearch(FrequencyArray, item);
        }

        public void Insert(int index, int item)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public int this[int index]
        {
            get { return FrequencyArray[index]; }
            set { throw new NotSupportedException("The method or operation is not supported."); }
        }

        public void Add(int item)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public void Clear()
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public bool Contains(int item)
        {
            return Array.BinarySearch(FrequencyArray, item) >= 0;
        }

        public void CopyTo(int[] array, int arrayIndex)
        {
            FrequencyArray.CopyTo(array, arrayIndex);
        }

        int System.Collections.Generic.ICollection<int>.Count
        {
            get { return Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(int item)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public System.Collections.Generic.IEnumerator<int> GetEnumerator()
        {
            return ((System.Collections.Generic.IEnumerable<int>)FrequencyArray).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return FrequencyArray.GetEnumerator();
        }
        #endregion
    }
}
