/*
 * Maps the two LowCut values to their resource display strings and back through a static
 * dictionary, which each public method fills on its first call using the isDictionaryInit flag.
 * The text lookup returns an empty string for a value with no entry, and the reverse lookup scans
 * the entries for an exact string match.
 */
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class LowCutDictionary
    {
        private static Dictionary<Enums.LowCut, string> Dictionary = new Dictionary<Enums.LowCut, string>(2);
        private static bool isDictionaryInit = false;

        private LowCutDictionary()
        {
        }

        private static void InitDictionary()
        {
            isDictionaryInit = true;
            Dictionary.Add(Enums.LowCut.LowCut_OFF, ImpCommon.Properties.Resources.OFF);
            Dictionary.Add(Enums.LowCut.LowCut_10Hz, ImpCommon.Properties.Resources._10_Hz);
        }

        public static string GetLowPassText(Enums.LowCut lc)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }

            // ContainsKey guards the indexer, which would otherwise throw KeyNotFoundException for
            // a value that has no entry.
            return Dictionary.ContainsKey(lc) ? Dictionary[lc] : "";
        }

        public static Enums.LowCut GetLowPassEnum(string str)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }

            foreach (KeyValuePair<Enums.LowCut, string> kvp in Dictionary)
            {
                if (kvp.Value == str)
                {
                    return kvp.Key;
                }
            }

            // When nothing matches, including null or differently cased text, the result is the
            // enum value whose underlying number is 0.
            return 0;
        }

        public static List<string> GetLowPassTextList()
        {
            List<string> texts = new List<string>(2);
            if (!isDictionaryInit)
            {
                InitDictionary();
            }

            foreach (KeyValuePair<Enums.LowCut, string> entry in Dictionary)
            {
                texts.Add(entry.Value);
            }

            return texts;
        }
    }
}
