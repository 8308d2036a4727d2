/*
 * Translates between a combo-box position and a test duration in both directions. The table holds
 * five durations, from 30 to 150 in steps of 30. It is filled lazily by whichever getter runs
 * first. Any index outside 0–4 gives 0, and a duration that is not in the table gives position 0,
 * which is 30.
 */
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// class for postion of Test duration combo box.
    /// </summary>
    class TestDurationDictionary
    {
        private TestDurationDictionary()
        { }

        private static void InitDictionary()
        {
            isDictionaryInit = true;
            Dictionary.Add(0, 30);
            Dictionary.Add(1, 60);
            Dictionary.Add(2, 90);
            Dictionary.Add(3, 120);
            Dictionary.Add(4, 150);
        }

        public static int GetDuration(int index)
        {
            if (isDictionaryInit == false)
            { InitDictionary(); }

            // For example, index 2 returns 90, and index 5 returns 0.
            if (0 <= index && index < Dictionary.Count)
            { return Dictionary[index]; }
            else
            { return 0; }
        }

        public static int GetDurationIndex(int duration)
        {
            if (isDictionaryInit == false)
            { InitDictionary(); }

            // For example, 120 returns 3, and 45 returns 0.
            foreach (KeyValuePair<int, int> kvPair in Dictionary)
            {
                if (kvPair.Value == duration)
                { return kvPair.Key; }
            }
            return 0;
        }

        // DATA //

        private static Dictionary<int, int> Dictionary = new Dictionary<int, int>(40);
        private static bool isDictionaryInit = false;
    }
}
