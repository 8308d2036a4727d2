/*
 * Converts probe-tone frequency values to and from resource display texts, fixed XML tokens and
 * integer hertz. Text lookups share a static dictionary of the four defined frequencies, filled
 * lazily on first use. The XML and integer conversions are plain switches. GetFrequencyFromText
 * parses the number straight out of a display string without using the dictionary. NOT_DEFINED
 * maps to "Undefined", to 0 Hz and to an empty text.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class ProbeToneFrequencyDictionary
    {
        /// <summary>
        /// After InitDictionary this holds the four frequencies, and NOT_DEFINED is never a key.
        /// </summary>
        private static Dictionary<ProbeToneFrequency, string> Dictionary = new Dictionary<ProbeToneFrequency, string>(5); //>5< in the constructor is onlly the capacity, not number of entries
        private static bool isDictionaryInit = false;

        private ProbeToneFrequencyDictionary() { }


        //---------------------------------
        public static int GetFrequencyFromText(string txt)
        {
            // Collects the characters before the first space and parses them as an integer, so
            // "678 Hz" gives "678" and then 678.
            string numberText = "";

            for (int i = 0; i < txt.Length; i++)
            {
                // A text with no space is parsed whole. A leading space or an empty txt leaves
                // numberText empty.
                if (txt.Substring(i, 1) == " ")
                    break;

                numberText = numberText + txt[i];
            }

            // Convert.ToInt32 throws FormatException when the collected text is empty or not
            // numeric, and OverflowException when it is outside the int range. A null txt already
            // fails at txt.Length.
            return Convert.ToInt32(numberText);
        }


        //---------------------------------
        private static void InitDictionary()
        {
            // The flag is set before the Adds. A second fill would throw on the duplicate keys,
            // which is why every caller checks the flag first.
            isDictionaryInit = true;

            Dictionary.Add(ProbeToneFrequency._226_Hz, ImpCommon.Properties.Resources._226_Hz);
            Dictionary.Add(ProbeToneFrequency._678_Hz, ImpCommon.Properties.Resources._678_Hz);
            Dictionary.Add(ProbeToneFrequency._800_Hz, ImpCommon.Properties.Resources._800_Hz);
            Dictionary.Add(ProbeToneFrequency._1000_Hz, ImpCommon.Properties.Resources._1000_Hz);
        }


        //-------------------------------------------
        public static string GetProbeToneFrequencyText(ProbeToneFrequency ps)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // NOT_DEFINED has no entry, so it and any unlisted value return an empty string.
            if (Dictionary.ContainsKey(ps))
                return Dictionary[ps];
            else
                return "";
        }


        //-------------------------------------------
        public static ProbeToneFrequency GetProbeToneFrequencyEnum(string str)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // Linear scan with an exact, case-sensitive comparison: the first entry whose text
            // equals str wins, and otherwise the result is NOT_DEFINED.
            foreach (KeyValuePair<ProbeToneFrequency, string> item in Dictionary)
            {
                if (item.Value == str)
                    return item.Key;
            }

            return ProbeToneFrequency.NOT_DEFINED; /*Return this value by default */
        }


        //--------------------------------------------
        public static List<string> GetProbeToneFrequencyTextList()
        {
            // Yields the four display texts in the dictionary's enumeration order. NOT_DEFINED
            // adds nothing.
            List<string> texts = new List<string>(4);

            if (!isDictionaryInit)
                InitDictionary();

            foreach (KeyValuePair<ProbeToneFrequency, string> entry in Dictionary)
            {
                texts.Add(entry.Value);
            }

            return texts;
        }

        /// <summary>
        /// Each token here is mirrored in GetEnumFromXMLString, so a written token reads back as
        /// the same value. The two switches must change together.
        /// </summary>
        public static string GetXMLStringFromEnum(ProbeToneFrequency enumValue)
        {
            switch (enumValue)
            {
                case ProbeToneFrequency.NOT_DEFINED:
                    return "Undefined";
                case ProbeToneFrequency._226_Hz:
                    return "226_Hz";
                case ProbeToneFrequency._678_Hz:
                    return "678_Hz";
                case ProbeToneFrequency._800_Hz:
                    return "800_Hz";
                case ProbeToneFrequency._1000_Hz:
                    return "1000_Hz";
                default:
                    return "Undefined";
            }
        }

        /// <summary>
        /// An unknown or null token falls to the default case and gives NOT_DEFINED.
        /// </summary>
        public static ProbeToneFrequency GetEnumFromXMLString(string enumString)
        {
            switch (enumString)
            {
                case "Undefined":
                    return ProbeToneFrequency.NOT_DEFINED;
                case "1000_Hz":
                    return ProbeToneFrequency._1000_Hz;
                case "226_Hz":
                    return ProbeToneFrequency._226_Hz;
                case "678_Hz":
                    return ProbeToneFrequency._678_Hz;
                case "800_Hz":
                    return ProbeToneFrequency._800_Hz;
                default:
                    return ProbeToneFrequency.NOT_DEFINED; /* Return this value by default */
            }
        }

        /// <summary>
        /// Gives the frequency in hertz, for example _800_Hz gives 800. NOT_DEFINED and any
        /// unlisted value give 0.
        /// </summary>
        public static int ConvertProbeToneFrequencyToInt(ProbeToneFrequency probeToneFrequency)
        {
            switch (probeToneFrequency)
            {
                case ProbeToneFrequency.NOT_DEFINED:
                    return 0;
                case ProbeToneFrequency._226_Hz:
                    return 226;
                case ProbeToneFrequency._678_Hz:
                    return 678;
                case ProbeToneFrequency._800_Hz:
                    return 800;
                case ProbeToneFrequency._1000_Hz:
                    return 1000;
                default:
                    return 0;
            }
        }
    }
}
