using System;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Fixed table of 37 pressure steps, built on first lookup; the private constructor keeps it
    /// static-only.
    /// </summary>
    class PressureFrequenciesDictionary
    {
        private PressureFrequenciesDictionary()
        { }

        private static void InitPressureFrequenciesDirectory()
        {
            // Set before filling, so the table is loaded once; a second fill would throw on the
            // duplicate keys.
            isDictionaryInit = true;
            pessureFrequenciesDictionary.Add(0, -600);
            pessureFrequenciesDictionary.Add(1, -575);
            pessureFrequenciesDictionary.Add(2, -550);
            pessureFrequenciesDictionary.Add(3, -525);
            pessureFrequenciesDictionary.Add(4, -500);
            pessureFrequenciesDictionary.Add(5, -475);
            pessureFrequenciesDictionary.Add(6, -450);
            pessureFrequenciesDictionary.Add(7, -425);
            pessureFrequenciesDictionary.Add(8, -400);
            pessureFrequenciesDictionary.Add(9, -375);
            pessureFrequenciesDictionary.Add(10, -350);
            pessureFrequenciesDictionary.Add(11, -325);
            pessureFrequenciesDictionary.Add(12, -300);
            pessureFrequenciesDictionary.Add(13, -275);
            pessureFrequenciesDictionary.Add(14, -250);
            pessureFrequenciesDictionary.Add(15, -225);
            pessureFrequenciesDictionary.Add(16, -200);
            pessureFrequenciesDictionary.Add(17, -175);
            pessureFrequenciesDictionary.Add(18, -150);
            pessureFrequenciesDictionary.Add(19, -125);
            pessureFrequenciesDictionary.Add(20, -100);
            pessureFrequenciesDictionary.Add(21, -75);
            pessureFrequenciesDictionary.Add(22, -50);
            pessureFrequenciesDictionary.Add(23, -25);
            pessureFrequenciesDictionary.Add(24, 0);
            pessureFrequenciesDictionary.Add(25, 25);
            pessureFrequenciesDictionary.Add(26, 50);
            pessureFrequenciesDictionary.Add(27, 75);
            pessureFrequenciesDictionary.Add(28, 100);
            pessureFrequenciesDictionary.Add(29, 125);
            pessureFrequenciesDictionary.Add(30, 150);
            pessureFrequenciesDictionary.Add(31, 175);
            pessureFrequenciesDictionary.Add(32, 200);
            pessureFrequenciesDictionary.Add(33, 225);
            pessureFrequenciesDictionary.Add(34, 250);
            pessureFrequenciesDictionary.Add(35, 275);
            pessureFrequenciesDictionary.Add(36, 300);
        }

        /// <summary>
        /// Index 0..36 maps to -600..300 in steps of 25, i.e. index*25 - 600: index 24 gives 0,
        /// index 30 gives 150. Out-of-range indexes return 0, which cannot be told apart from index
        /// 24.
        /// </summary>
        public static int GetFrequency(int index)
        {
            if (isDictionaryInit == false)
            { InitPressureFrequenciesDirectory(); }

            if (0 <= index && index < pessureFrequenciesDictionary.Count)
            { return pessureFrequenciesDictionary[index]; }
            else
            { return 0; }
        }

        /// <summary>
        /// Exact match only: a value between steps, such as 10, or outside the range returns 0, the
        /// index of -600.
        /// </summary>
        public static int GetFrequencyIndex(int Frequency)
        {
            if (isDictionaryInit == false)
            { InitPressureFrequenciesDirectory(); }

            foreach(KeyValuePair<int, int> kvPair in pessureFrequenciesDictionary)
            {
                if (kvPair.Value == Frequency)
                { return kvPair.Key; }
            }
            return 0;
        }

        // DATA //

        private static Dictionary<int, int> pessureFrequenciesDictionary = new Dictionary<int, int>(40);
        private static bool isDictionaryInit = false;
    }
}
