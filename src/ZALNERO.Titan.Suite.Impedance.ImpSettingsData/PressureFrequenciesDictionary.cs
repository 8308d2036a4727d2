/*
 * Translates between a combo-box position and a pressure value in both directions. There are 37
 * positions (0–36), and the pressures run from -600 to 300 in steps of 25. The table is static and
 * is filled once, the first time either getter is called, under a flag they share. GetPressure
 * gives 0 for a position outside the table, and GetPressureIndex gives 0 for a pressure that is
 * not in it. Position 24 is the entry whose pressure is 0, so the two defaults do not point at the
 * same entry.
 */
using System;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    class PressureFrequenciesDictionary
    {
        private PressureFrequenciesDictionary()
        { }

        private static void InitPressureFrequenciesDictionary()
        {
            // Because the getters check this flag, the Adds run only once, and a second run would
            // throw on duplicate keys.
            isDictionaryInit = true;
            pressureFrequenciesDictionary.Add(0, -600);
            pressureFrequenciesDictionary.Add(1, -575);
            pressureFrequenciesDictionary.Add(2, -550);
            pressureFrequenciesDictionary.Add(3, -525);
            pressureFrequenciesDictionary.Add(4, -500);
            pressureFrequenciesDictionary.Add(5, -475);
            pressureFrequenciesDictionary.Add(6, -450);
            pressureFrequenciesDictionary.Add(7, -425);
            pressureFrequenciesDictionary.Add(8, -400);
            pressureFrequenciesDictionary.Add(9, -375);
            pressureFrequenciesDictionary.Add(10, -350);
            pressureFrequenciesDictionary.Add(11, -325);
            pressureFrequenciesDictionary.Add(12, -300);
            pressureFrequenciesDictionary.Add(13, -275);
            pressureFrequenciesDictionary.Add(14, -250);
            pressureFrequenciesDictionary.Add(15, -225);
            pressureFrequenciesDictionary.Add(16, -200);
            pressureFrequenciesDictionary.Add(17, -175);
            pressureFrequenciesDictionary.Add(18, -150);
            pressureFrequenciesDictionary.Add(19, -125);
            pressureFrequenciesDictionary.Add(20, -100);
            pressureFrequenciesDictionary.Add(21, -75);
            pressureFrequenciesDictionary.Add(22, -50);
            pressureFrequenciesDictionary.Add(23, -25);
            pressureFrequenciesDictionary.Add(24, 0);
            pressureFrequenciesDictionary.Add(25, 25);
            pressureFrequenciesDictionary.Add(26, 50);
            pressureFrequenciesDictionary.Add(27, 75);
            pressureFrequenciesDictionary.Add(28, 100);
            pressureFrequenciesDictionary.Add(29, 125);
            pressureFrequenciesDictionary.Add(30, 150);
            pressureFrequenciesDictionary.Add(31, 175);
            pressureFrequenciesDictionary.Add(32, 200);
            pressureFrequenciesDictionary.Add(33, 225);
            pressureFrequenciesDictionary.Add(34, 250);
            pressureFrequenciesDictionary.Add(35, 275);
            pressureFrequenciesDictionary.Add(36, 300);
        }

        public static int GetPressure(int index)
        {
            if (isDictionaryInit == false)
            { InitPressureFrequenciesDictionary(); }

            // For example, index 28 returns 100, while index 37 or -1 returns 0, which is the
            // pressure at position 24.
            if (0 <= index && index < pressureFrequenciesDictionary.Count)
            { return pressureFrequenciesDictionary[index]; }
            else
            { return 0; }
        }

        public static int GetPressureIndex(int pressure)
        {
            if (isDictionaryInit == false)
            { InitPressureFrequenciesDictionary(); }

            // This scans the values in order. For example, -275 returns 13, and 10, which is not a
            // multiple of 25, returns 0, the position whose pressure is -600.
            foreach(KeyValuePair<int, int> kvPair in pressureFrequenciesDictionary)
            {
                if (kvPair.Value == pressure)
                { return kvPair.Key; }
            }
            return 0;
        }

        // DATA //

        private static Dictionary<int, int> pressureFrequenciesDictionary = new Dictionary<int, int>(40);
        /// <summary>
        /// Shared by both getters and set only inside the init method.
        /// </summary>
        private static bool isDictionaryInit = false;
    }
}
