using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpCommon
{
    /// <summary>
    /// A static class that holds the octave frequency list recommended by ANSI S3.39-1987
    /// </summary>
    public static class OctaveFrequencyList
    {
        #region Internal Fields

        /// <summary>
        /// An enumerator for the recommended octave frequency list
        /// </summary>
        public enum OctaveStep
        {
            /// <summary>
            /// Indication of tight test - one step above resolution, which is 24 p.oct (^24)
            /// </summary>
            [System.ComponentModel.Description]
            TIGHT = 0,

            /// <summary>
            /// step of 1 octave (^1)
            /// </summary>
            STEP_1_OCT = (1 * 24),

            /// <summary>
            /// step of 2/3 octave (^1.5)
            /// </summary>
            STEP_2_3_OCT = (2 * 24 / 3),

            /// <summary>
            /// step of 1/3 octave (^3)
            /// </summary>
            STEP_3_OCT = (1 * 24 / 3),

            /// <summary>
            /// step of 1/6 octave (^6)
            /// </summary>
            STEP_6_OCT = (1 * 24 / 6),

            /// <summary>
            /// step of 1/12 octave (^12)
            /// </summary>
            STEP_12_OCT = (1 * 24 / 12),

            /// <summary>
            /// step of 1/24 octave (^24), closest to resolution
            /// </summary>
            STEP_24_OCT = (1 * 24 / 24),
        }

        /// <summary>
        /// 201 entries from 63 to 20000 at 24 steps per octave, e.g. 125 at index 24, 250 at 48,
        /// 500 at 72 and 1000 at 96, so one octave is 24 indexes.
        /// </summary>
        private static int[] frequencyList =
            {
                  63,
                   65,    67,    69,    71,    73,    75,    77,    80,    82,    84,    87,    89,    92,    94,    97,    100,
                  103,   106,   109,   112,   115,   119,   122,   125,   130,   133,   137,   141,   145,   150,   154,   160,
                  163,   168,   173,   178,   183,   188,   194,   200,   205,   211,   218,   224,   230,   237,   244,   250,
                  259,   266,   274,   282,   290,   299,   307,   315,   325,   335,   345,   355,   365,   376,   387,   400,
                  410,   422,   434,   447,   460,   473,   487,   500,   520,   530,   550,   560,   580,   600,   610,   630,
                  650,   670,   690,   710,   730,   750,   770,   800,   820,   840,   870,   890,   920,   940,   970,  1000,
                 1030,  1060,  1090,  1120,  1150,  1190,  1220,  1250,  1300,  1330,  1370,  1410,  1450,  1500,  1540,  1600,
                 1630,  1680,  1730,  1780,  1830,  1880,  1940,  2000,  2050,  2110,  2180,  2240,  2300,  2370,  2440,  2500,
                 2590,  2660,  2740,  2820,  2900,  3000,  3070,  3150,  3250,  3350,  3450,  3550,  3650,  3760,  3870,  4000,
                 4100,  4220,  4340,  4470,  4600,  4730,  4870,  5000,  5200,  5300,  5500,  5600,  5800,  6000,  6100,  6300,
                 6500,  6700,  6900,  7100,  7300,  7500,  7700,  8000,  8200,  8400,  8700,  9000,  9200,  9400,  9700, 10000,
                10300, 10600, 10900, 11200, 11500, 11900, 12200, 12500, 13000, 13300, 13700, 14000, 14500, 15000, 15400, 16000,
                16300, 16800, 17300, 18000, 18300, 18800, 19400, 20000,
            };

        /// <summary>
        /// Must match the entry count of frequencyList; the lookups bound their loops by this
        /// constant, not by the array length.
        /// </summary>
        private const int frequencyListSize = 201;

        #endregion

        #region Internal Functions

        /// <summary>
        /// A function that gets a frequency from the list according to its index
        /// </summary>
        /// <param name="index">
        ///     index of frequency
        /// </param>
        /// <returns>
        ///     a frequency on the specified index, -1 if index pass the list size
        /// </returns>
        public static int GetFrequency(int index)
        {
            // Out-of-range indexes yield -1 instead of throwing.
            return (index >= 0 && index < frequencyListSize) ? frequencyList[index] : -1;
        }

        /// <summary>
        /// A function that gets the index of a specific frequency
        /// </summary>
        /// <param name="freq">
        /// Frequency to get its index
        /// </param>
        /// <returns>
        /// returns the index value or -1 if the frequency was not found
        /// </returns>
        public static int GetIndexForFrequency(int freq)
        {
            // Only exact matches count; a frequency between two entries gives -1.
            for (var index = 0; index < frequencyListSize; index++)
            {
                if (frequencyList[index] == freq)
                    return index;
            }
            return -1;
        }

        /// <summary>
        /// A function that gets the next increment frequency on specific 
        /// step.
        /// </summary>
        /// <param name="freq">
        ///     Frequnecy to get its next frequency <see cref="freq"/>
        /// </param>
        /// <param name="step">
        ///     step separation between the two frequencies <see cref="step"/>
        /// </param>
        /// <returns>
        ///     The next frequency value
        /// </returns>
        public static int GetNextFrequency(int freq, OctaveStep step)
        {
            for( var index = 0; index < frequencyListSize; index++)
            {
                // Only reached if frequencyListSize exceeds the array length.
                if (index == frequencyList.Length)
                    return -1; // specific frequency not in the list
                if (frequencyList[index] == freq)
                {
                    // Stepping past the top of the list gives -1, e.g. 16000 plus one octave.
                    if (index + (int)step <= frequencyList.Length - 1)
                        return frequencyList[index + (int)step];

                    return -1;
                }
            }
            return -1;
        }

        /// <summary>
        /// A function that gets the previous decrement frequency on specific step
        /// </summary>
        /// <param name="freq">frequency to get its previous <see cref="freq"/></param>
        /// <param name="step">step separation between the two frequnecies <see cref="step"/></param>
        /// <returns>the previous frequency value</returns>
        public static int GetPreviousFrequency(int freq, OctaveStep step)
        {
            for (var index = 0; index < frequencyListSize; index++)
            {
                if (index == frequencyList.Length)
                    return -1; // specific frequency not in the list
                if (frequencyList[index] == freq)
                {
                    // Stepping below 63 gives -1.
                    if (index - (int)step >= 0)
                        return frequencyList[index - (int)step];

                    return -1;
                }
            }
            return -1;
        }
        #endregion

        /// <summary>
        /// A function that maps RecordingMethod to the octaveStep enum
        /// </summary>
        /// <param name="method">Recording method <see cref="RecordingMethod"/></param>
        /// <returns>the corresponding octave step <see cref="OctaveStep"/></returns>
        public static OctaveStep GetOctaveStep(RecordingMethod method)
        {
            if (method == RecordingMethod.Octave_1_24)
            {
                return OctaveStep.STEP_24_OCT;
            }
            if (method == RecordingMethod.Octave_1_12)
            {
                return OctaveStep.STEP_12_OCT;
            }
            if (method == RecordingMethod.Octave_1_6)
            {
                return OctaveStep.STEP_6_OCT;
            }
            if (method == RecordingMethod.Octave_1_3)
            {
                return OctaveStep.STEP_3_OCT;
            }
            // Any other recording method falls back to the finest step.
            return OctaveStep.STEP_24_OCT;
        }

        /// <summary>
        /// Gets the closest index of the frequency on the octave frequency list
        /// </summary>
        /// <param name="freq"> frequency <see cref="freq"/></param>
        /// <param name="step"> step <see cref="step"/> </param>
        /// <returns>the index</returns>
        public static int GetNearestFrequencyIndex(int freq, OctaveStep step)
        {
            // Only every step-th index is tested, starting at 0, so the result is always on that
            // step's grid. A TIGHT step of 0 would never advance this loop.
            for (int index = 0; index < frequencyList.Length; index += (int)step)
            {
                if (frequencyList[index] == freq)
                    return index;
                if (index + (int)step >= frequencyList.Length)
                    return index;
                // When freq lies between this grid index and the next table entry, the lower grid
                // index is returned.
                if(frequencyList[index+1] > freq)
                    return index;
                // Otherwise, once the next grid point reaches freq, that upper grid point is
                // returned, even if the lower one is closer.
                if (frequencyList[ index + (int)step] >= freq)
                    return index + (int)step;

            }
            return 0;
        }


        /// <summary>
        /// Gets the frequency list size (indexes runs from 0 to FrequencyListSize-1
        /// </summary>
        public static int FrequencyListSize
        {
            get { return frequencyListSize; }
        }

        /// <summary>
        /// Getting the number of recorded halted values in frequency.
        /// </summary>
        /// <param name="startFreq">Start Frequency</param>
        /// <param name="endFreq">End Frequency</param>
        /// <param name="step">Recording method step</param>
        /// <returns></returns>
        public static int GetNumberOfOctavesSteps(int startFreq,int endFreq,RecordingMethod step)
        {
            int currentFreq = startFreq;
            int frequencyCount = 1;
            // Counts startFreq plus each further step that stays at or below endFreq, e.g. 250 to
            // 1000 at 1/3 octave gives 7. A startFreq not in the table gives -1 from
            // GetNextFrequency, which is always <= endFreq; the count then stays at 1.
            while (GetNextFrequency(currentFreq, OctaveFrequencyList.GetOctaveStep(step)) <= endFreq)
            {
                // next Frequency
                  currentFreq = GetNextFrequency(currentFreq, OctaveFrequencyList.GetOctaveStep(step));
                  // -1 from running off the table also compares as <= endFreq, so this break is
                  // what stops the loop at the top of the list.
                  if (currentFreq == -1) break;
                  frequencyCount++;
            }
            return frequencyCount;
        }

        /// <summary>
        /// Getting the valid frequency.
        /// </summary>
        /// <param name="startFreq">Start Frequency.</param>
        /// <param name="endFreq">End Frequency.</param>
        /// <param name="step">Recording Method step.</param>
        /// <returns></returns>
        public static double[] GetValidFrequencies(int startFreq, int endFreq, RecordingMethod step)
        {
            // The array is sized by the same walk repeated below, so both loops must stay in step
            // or the writes overrun the array.
            var freqArr = new double[GetNumberOfOctavesSteps(startFreq,endFreq,step)];
            int currentFreq = startFreq;
            // startFreq is always the first element, even when it is not in the table or lies
            // above endFreq.
            freqArr[0] = currentFreq;
            var nextIndex = 1;
            while (GetNextFrequency(currentFreq, OctaveFrequencyList.GetOctaveStep(step)) <= endFreq)
            {
                // next Frequency
                currentFreq = GetNextFrequency(currentFreq, OctaveFrequencyList.GetOctaveStep(step));
                if (currentFreq == -1) break;
                freqArr[nextIndex] =  currentFreq;
                nextIndex++;
            }
            return freqArr;
        }

    }
}
