/*
 * Two static lookup tables map numeric levels to display texts and back: one for level increase
 * steps, and one for warning levels where 0 means off. Each table fills itself on the first call
 * to either of its lookup methods, building its texts from the shared resource strings at that
 * moment. A text passed back to GetLevelAsInt therefore matches only if it was built from the same
 * resource text. The list methods build the same texts afresh on each call, in ascending key
 * order, to fill selection lists whose chosen entry can be turned back into a number.
 */
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Dictionary with Levelincrease settings.
    /// </summary>
    public class LevelIncreaseDictionary
    {
        /// <summary>
        /// Keys are the increase steps in dB: 1 to 10, then 15 and 20. Each value is the number, a
        /// space and the dB resource text.
        /// </summary>
        private static readonly Dictionary<int, string> Dictionary = new Dictionary<int, string>(15);
        /// <summary>
        /// Checked by both public lookups before they read Dictionary, so the table is filled once,
        /// on first use.
        /// </summary>
        private static bool isDictionaryInit = false;

        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private LevelIncreaseDictionary()
        {
        }

        private static void InitDictionary()
        {
            // The flag is set before the entries are added; InitDictionary runs only while the
            // flag is still false.
            isDictionaryInit = true;
            Dictionary.Add(1, "1 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(2, "2 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(3, "3 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(4, "4 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(5, "5 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(6, "6 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(7, "7 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(8, "8 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(9, "9 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(10, "10 " + ImpCommon.Properties.Resources.dB);
            // Above 10 the steps jump to 15 and 20, so keys such as 11 or 12 have no entry.
            Dictionary.Add(15, "15 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(20, "20 " + ImpCommon.Properties.Resources.dB);
        }

        /// <summary>
        /// Gets String representation of the Level.
        /// </summary>
        /// <param name="level">level in int.</param>
        /// <returns>String Representaion or empty String</returns>
        public static string GetLevelAsString(int level)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }

            // Example: 15 returns "15 " plus the dB text, while 11 or 0 fall through to the empty
            // string.
            if (Dictionary.ContainsKey(level))
            {
                return Dictionary[level];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets Integer representation of the Level.
        /// </summary>
        /// <param name="stringLevel">Level in String.</param>
        /// <returns>Level in int..</returns>
        public static int GetLevelAsInt(string stringLevel)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }

            // Linear search by value using ordinal string equality. The values here are all
            // distinct, so at most one entry can match.
            foreach (var element in Dictionary)
            {
                if (element.Value == stringLevel)
                {
                    return element.Key;
                }
            }

            // 0 is not a key in this table, so a result of 0 means the text matched no step.
            return 0;
        }

        /// <summary>
        /// Returns a new list on each call, with the same texts in the same order as the dictionary
        /// keys 1 to 10, 15 and 20.
        /// </summary>
        public static List<string> GetlevelIncreaseList()
        {
            return new List<string>(12)
                   {
                       "1 " + ImpCommon.Properties.Resources.dB,
                       "2 " + ImpCommon.Properties.Resources.dB,
                       "3 " + ImpCommon.Properties.Resources.dB,
                       "4 " + ImpCommon.Properties.Resources.dB,
                       "5 " + ImpCommon.Properties.Resources.dB,
                       "6 " + ImpCommon.Properties.Resources.dB,
                       "7 " + ImpCommon.Properties.Resources.dB,
                       "8 " + ImpCommon.Properties.Resources.dB,
                       "9 " + ImpCommon.Properties.Resources.dB,
                       "10 " + ImpCommon.Properties.Resources.dB,
                       "15 " + ImpCommon.Properties.Resources.dB,
                       "20 " + ImpCommon.Properties.Resources.dB
                   };
        }
    }

    /// <summary>
    /// Dictionary with show warning settings.
    /// </summary>
    internal class ShowWarningDictionary
    {
        /// <summary>
        /// Keys are warning levels in dB from 95 to 120 in steps of 5, plus 0 for the off text.
        /// </summary>
        private static readonly Dictionary<int, string> Dictionary = new Dictionary<int, string>(15);
        private static bool isDictionaryInit = false;

        private ShowWarningDictionary()
        {
        }

        private static void InitDictionary()
        {
            isDictionaryInit = true;
            // Key 0 maps to the plain off text, with no dB suffix.
            Dictionary.Add(0, ImpCommon.Properties.Resources.OFF);
            Dictionary.Add(95, "95 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(100, "100 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(105, "105 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(110, "110 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(115, "115 " + ImpCommon.Properties.Resources.dB);
            Dictionary.Add(120, "120 " + ImpCommon.Properties.Resources.dB);
        }

        /// <summary>
        /// Gets String representation of the Level.
        /// </summary>
        /// <param name="level">level in int.</param>
        /// <returns>String Representaion or the off text</returns>
        public static string GetLevelAsString(int level)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }

            if (Dictionary.ContainsKey(level))
            {
                return Dictionary[level];
            }
            else
            {
                // A level with no entry, for example 90 or 125, is shown as off rather than as an
                // empty string.
                return ImpCommon.Properties.Resources.OFF;
            }
        }

        /// <summary>
        /// Gets Integer representation of the Level.
        /// </summary>
        /// <param name="stringLevel">Level in String.</param>
        /// <returns>Level in int..</returns>
        public static int GetLevelAsInt(string stringLevel)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }

            foreach (var element in Dictionary)
            {
                if (element.Value == stringLevel)
                {
                    return element.Key;
                }
            }

            // An unmatched text gives 0, the same key as the off entry, so unknown texts read back
            // as off.
            return 0;
        }

        public static List<string> GetShowWarningList()
        {
            // Seven entries, off first and then 95 to 120 dB, matching the dictionary values in
            // key order.
            return new List<string>(12)
                   {
                       ImpCommon.Properties.Resources.OFF,
                       "95 " + ImpCommon.Properties.Resources.dB,
                       "100 " + ImpCommon.Properties.Resources.dB,
                       "105 " + ImpCommon.Properties.Resources.dB,
                       "110 " + ImpCommon.Properties.Resources.dB,
                       "115 " + ImpCommon.Properties.Resources.dB,
                       "120 " + ImpCommon.Properties.Resources.dB
                   };
        }
    }
}
