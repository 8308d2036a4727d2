/*
 * Maps PumpSpeed values to localized display text and to fixed keys used for saved settings. The
 * display table is a static dictionary that is filled lazily: each display-text method checks
 * isDictionaryInit and calls InitDictionary on first use, so the stored text is the resource text
 * current at that moment. Text is turned back into an enum by a linear scan of the values, while
 * saved-setting keys use two switch statements that must stay in step. NotDefined has no display
 * entry, so its text is "" and unmatched text maps back to NotDefined.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class PumpSpeedDictionary
    {
        /// <summary>
        /// After InitDictionary this holds five entries, Automatic through VerySlow.
        /// </summary>
        private static Dictionary<PumpSpeed, string> Dictionary = new Dictionary<PumpSpeed, string>(5); //>5< in the constructor is onlly the capacity, not number of entries
        private static bool isDictionaryInit = false;

        /// <summary>
        /// The constructor is private and every member is static, so no instances are created.
        /// </summary>
        private PumpSpeedDictionary() { }


        //---------------------------------
        private static void InitDictionary()
        {
            // The flag is set before the entries are added. An exception partway through leaves a
            // partly filled table that is never rebuilt.
            isDictionaryInit = true;

            // Insertion order sets the list order: Automatic, Fast, Medium, Slow, then Very slow.
            Dictionary.Add(PumpSpeed.Automatic, ImpCommon.Properties.Resources.Automatic);
            Dictionary.Add(PumpSpeed.Fast, ImpCommon.Properties.Resources.Fast);
            Dictionary.Add(PumpSpeed.Medium, ImpCommon.Properties.Resources.Medium);
            Dictionary.Add(PumpSpeed.Slow, ImpCommon.Properties.Resources.Slow);
            Dictionary.Add(PumpSpeed.VerySlow, ImpCommon.Properties.Resources.Very_slow);
        }


        //-------------------------------------------
        public static string GetPumpSpeedText(PumpSpeed ps)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // This guard makes NotDefined or any value outside the table return "" instead of
            // throwing KeyNotFoundException.
            if (Dictionary.ContainsKey(ps))
                return Dictionary[ps];
            else
                return "";
        }


        //-------------------------------------------
        public static PumpSpeed GetPumpSpeedEnum(string str)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // The string comparison is exact and ordinal, so a case difference or text stored
            // under another UI language falls through to NotDefined.
            foreach (KeyValuePair<PumpSpeed, string> item in Dictionary)
            {
                if (item.Value == str)
                    return item.Key;
            }

            return PumpSpeed.NotDefined; /*Return this value by default */
        }


        //--------------------------------------------
        public static List<string> GetPumpSpeedTextList()
        {
            // The capacity of 4 is only a starting size. All five entries are added, so the list
            // grows once.
            List<string> texts = new List<string>(4);

            if (!isDictionaryInit)
                InitDictionary();

            foreach (KeyValuePair<PumpSpeed, string> entry in Dictionary)
            {
                texts.Add(entry.Value);
            }

            return texts;
        }


        /// <summary>
        /// The WBT list leaves out Automatic and Fast, leaving Medium, Slow and Very slow in that
        /// order.
        /// </summary>
        public static List<string> GetPumpSpeedTextListWBT()
        {
            List<string> texts = new List<string>(3);

            if (!isDictionaryInit)
                InitDictionary();

            foreach (KeyValuePair<PumpSpeed, string> entry in Dictionary)
            {
                // The filter works by key, not by position, so the result keeps the dictionary's
                // insertion order.
                if ((entry.Key != PumpSpeed.Automatic) && (entry.Key != PumpSpeed.Fast))
                    texts.Add(entry.Value);
            }

            return texts;
        }

        /// <summary>
        /// These are fixed, unlocalized keys. NotDefined, and any value the switch does not name,
        /// both give "Undefined".
        /// </summary>
        public static string GetXMLStringFromEnum(PumpSpeed enumValue)
        {
            switch (enumValue)
            {
                case PumpSpeed.NotDefined:
                    return "Undefined";
                case PumpSpeed.Automatic:
                    return "Automatic";
                case PumpSpeed.Fast:
                    return "Fast";
                case PumpSpeed.Medium:
                    return "Medium";
                case PumpSpeed.Slow:
                    return "Slow";
                case PumpSpeed.VerySlow:
                    // The spelling "Veryslow" is the stored key, with a lowercase s. It must match
                    // the string in GetEnumFromXMLString exactly.
                    return "Veryslow";
                default:
                    return "Undefined";
            }
        }

        /// <summary>
        /// Unknown, mis-cased or null keys give NotDefined rather than throwing.
        /// </summary>
        public static PumpSpeed GetEnumFromXMLString(string enumString)
        {
            // Each case mirrors GetXMLStringFromEnum, so every named value round-trips. For
            // example, Slow becomes "Slow", which reads back as Slow.
            switch (enumString)
            {
                case "Undefined":
                    return PumpSpeed.NotDefined;
                case "Automatic":
                    return PumpSpeed.Automatic;
                case "Fast":
                    return PumpSpeed.Fast;
                case "Medium":
                    return PumpSpeed.Medium;
                case "Slow":
                    return PumpSpeed.Slow;
                case "Veryslow":
                    return PumpSpeed.VerySlow;
                default:
                    return PumpSpeed.NotDefined; /* Return this value by default */
            }
        }
    }
}
