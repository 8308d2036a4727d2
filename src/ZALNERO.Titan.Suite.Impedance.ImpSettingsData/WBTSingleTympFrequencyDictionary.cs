/*
 * Maps WBT single-tymp frequency choices to localized display text and builds the list of choices
 * offered, which depends on two license flags. A static table is filled lazily on the first call
 * to any method, with four fixed frequencies followed by three derived choices. Reverse lookup
 * scans the values and gives NOT_DEFINED when nothing matches.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class WBTSingleTympFrequencyDictionary
    {
        /// <summary>
        /// Holds the four fixed frequencies plus three derived choices. NOT_DEFINED has no entry.
        /// </summary>
        private static Dictionary<WBTSingleTympFrequency, string> Dictionary = new Dictionary<WBTSingleTympFrequency, string>(5); //>5< in the constructor is onlly the capacity, not number of entries
        /// <summary>
        /// This flag is shared by all methods. It is set first inside InitDictionary.
        /// </summary>
        private static bool isDictionaryInit = false;

        /// <summary>
        /// The constructor is private and the members are static, so no instances are made.
        /// </summary>
        private WBTSingleTympFrequencyDictionary() { }


        //---------------------------------
        private static void InitDictionary()
        {
            // Because the flag is set before the Add calls, an exception partway through leaves a
            // partly filled table that is never rebuilt.
            isDictionaryInit = true;

            Dictionary.Add(WBTSingleTympFrequency._226_Hz, ImpCommon.Properties.Resources._226_Hz);
            Dictionary.Add(WBTSingleTympFrequency._678_Hz, ImpCommon.Properties.Resources._678_Hz);
            Dictionary.Add(WBTSingleTympFrequency._800_Hz, ImpCommon.Properties.Resources._800_Hz);
            Dictionary.Add(WBTSingleTympFrequency._1000_Hz, ImpCommon.Properties.Resources._1000_Hz);
            // The three derived choices are added after the fixed frequencies, so they come after
            // them in every list.
            Dictionary.Add(WBTSingleTympFrequency.RESONANCE_FREQUENCY, ImpCommon.Properties.Resources.ResonanceFrequency);
            Dictionary.Add(WBTSingleTympFrequency.ABSORBANCE_AVERAGE, ImpCommon.Properties.Resources.AbsorbanceAverage);
            Dictionary.Add(WBTSingleTympFrequency.SELECTED_FREQUENCY, ImpCommon.Properties.Resources.SelectFreq);
        }


        //-------------------------------------------
        public static string GetWBTSingleTympFrequencyText(WBTSingleTympFrequency ps)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // NOT_DEFINED has no entry, so it gives "".
            if (Dictionary.ContainsKey(ps))
                return Dictionary[ps];
            else
                return "";
        }


        //-------------------------------------------
        public static WBTSingleTympFrequency GetWBTSingleTympFrequencyEnum(string str)
        {
            if (!isDictionaryInit)
                InitDictionary();

            foreach (KeyValuePair<WBTSingleTympFrequency, string> item in Dictionary)
            {
                // The match is exact. If two entries had the same text, the one inserted earlier
                // would be returned.
                if (item.Value == str)
                    return item.Key;
            }

            return WBTSingleTympFrequency.NOT_DEFINED; /*Return this value by default */
        }


        //--------------------------------------------
        public static List<string> GetWBTSingleTympFrequencyTextList (bool hasWBALicense, bool hasSelectFrequencyLicense)
        {
            // The capacity is only a start size. Up to seven entries can be added.
            List<string> lit = new List<string>(4);

            if (!isDictionaryInit)
                InitDictionary();

            foreach (KeyValuePair<WBTSingleTympFrequency, string> txt in Dictionary)
            {
                // Without the WBA license, only 226 Hz, 1000 Hz and absorbance average pass. So
                // the select-frequency license on its own still gives three entries, because
                // SELECTED_FREQUENCY is already excluded here.
                if (hasWBALicense || txt.Key == WBTSingleTympFrequency._226_Hz || txt.Key == WBTSingleTympFrequency._1000_Hz || txt.Key == WBTSingleTympFrequency.ABSORBANCE_AVERAGE)
                {
                    // Select frequency is also gated by its own license, so it appears only when
                    // both licenses are present. E.g. WBA only gives six entries, neither license
                    // gives three.
                    if (hasSelectFrequencyLicense || txt.Key != WBTSingleTympFrequency.SELECTED_FREQUENCY)
                        lit.Add(txt.Value);
                }
            }

            // Each call returns a new list in insertion order, so callers may change it freely.
            return lit;
        }
    }
}
