/*
 * Translates between a combo-box position and a peak-pressure offset in both directions. There are
 * 21 positions (0–20), and the offsets run from -50 to 50 in steps of 5. Both static lookups fill
 * the shared table the first time either one is called, using a flag. A position outside the table
 * gives 0, and so does an offset that is not in it.
 */
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// class for postion of Peak Pressure combo box.
    /// </summary>
    class PeakPressureoffsetDictionary
    {
        private PeakPressureoffsetDictionary()
        { }

        private static void InitDictionary()
        {
            // The flag stops the getters from calling this again, which matters because a second
            // run would throw on the duplicate keys passed to Add.
            isDictionaryInit = true;
            peakPressureOffsetDictionary.Add(0, -50);
            peakPressureOffsetDictionary.Add(1, -45);
            peakPressureOffsetDictionary.Add(2, -40);
            peakPressureOffsetDictionary.Add(3, -35);
            peakPressureOffsetDictionary.Add(4, -30);
            peakPressureOffsetDictionary.Add(5, -25);
            peakPressureOffsetDictionary.Add(6, -20);
            peakPressureOffsetDictionary.Add(7, -15);
            peakPressureOffsetDictionary.Add(8, -10);
            peakPressureOffsetDictionary.Add(9, -5);
            peakPressureOffsetDictionary.Add(10, 0);
            peakPressureOffsetDictionary.Add(11, 5);
            peakPressureOffsetDictionary.Add(12, 10);
            peakPressureOffsetDictionary.Add(13, 15);
            peakPressureOffsetDictionary.Add(14, 20);
            peakPressureOffsetDictionary.Add(15, 25);
            peakPressureOffsetDictionary.Add(16, 30);
            peakPressureOffsetDictionary.Add(17, 35);
            peakPressureOffsetDictionary.Add(18, 40);
            peakPressureOffsetDictionary.Add(19, 45);
            peakPressureOffsetDictionary.Add(20, 50);
        }

        public static int GetOffset(int index)
        {
            if (isDictionaryInit == false)
            { InitDictionary(); }

            // For example, index 3 returns -35, while index -1 or 21 returns 0, which is the value
            // at position 10.
            if (0 <= index && index < peakPressureOffsetDictionary.Count)
            { return peakPressureOffsetDictionary[index]; }
            else
            { return 0; }
        }

        public static int GetOffsetIndex(int offset)
        {
            if (isDictionaryInit == false)
            { InitDictionary(); }

            // This is a linear scan of the values. For example, -35 returns key 3, and 7, which is
            // not a multiple of 5, falls through to 0, the position whose offset is -50.
            foreach (KeyValuePair<int, int> kvPair in peakPressureOffsetDictionary)
            {
                if (kvPair.Value == offset)
                { return kvPair.Key; }
            }
            return 0;
        }

        // DATA //

        private static Dictionary<int, int> peakPressureOffsetDictionary = new Dictionary<int, int>(40);
        /// <summary>
        /// Shared by both lookups. Both return values depend on this being false until the table is
        /// built.
        /// </summary>
        private static bool isDictionaryInit = false;
    }
}
