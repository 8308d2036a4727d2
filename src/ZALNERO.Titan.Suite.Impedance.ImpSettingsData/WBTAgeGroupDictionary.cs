/*
 * Maps WBT age categories to resource display texts and fixed XML tokens, and back. A static
 * dictionary of seven categories, from newborn to adult, is filled lazily by whichever public
 * lookup runs first. GetDictionary hands that same instance to callers. The XML conversions are
 * switches that do not touch the dictionary, and NotDefined maps to "Undefined" with no display
 * text.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class WBTAgeGroupDictionary
    {
        /// <summary>
        /// Holds seven entries after InitDictionary, and NotDefined is never added.
        /// </summary>
        private static Dictionary<AgeCategory, string> Dictionary = new Dictionary<AgeCategory, string>(7); //>7< in the constructor is onlly the capacity, not number of entries
        private static bool isDictionaryInit = false;

        private WBTAgeGroupDictionary() { }


        //--------------------------------
        private static void InitDictionary()
        {
            // The flag is set before the Adds. A repeated fill would throw on the duplicate keys,
            // so each caller checks the flag first.
            isDictionaryInit = true;

                Dictionary.Add(AgeCategory.NewBorn, ImpCommon.Properties.Resources.StringNewborns);
                Dictionary.Add(AgeCategory.MonthsTo2Months, ImpCommon.Properties.Resources.String1MonthTo2Months);
                Dictionary.Add(AgeCategory.MonthsTo6Months, ImpCommon.Properties.Resources.String2MonthsTo6Months);
                Dictionary.Add(AgeCategory.MonthsTo3Years, ImpCommon.Properties.Resources.String6MonthsTo3Years);
                Dictionary.Add(AgeCategory.YearsTo11Years, ImpCommon.Properties.Resources.String3YearsTo11Years);
                Dictionary.Add(AgeCategory.YearsTo16Years, ImpCommon.Properties.Resources.String11yearsTo16Years);
                Dictionary.Add(AgeCategory.Adult, ImpCommon.Properties.Resources.StringAdult);

        }


        //-----------------------------------------
        public static string GetAgeCategoryText(AgeCategory ps)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // NotDefined and unlisted values return an empty string.
            if (Dictionary.ContainsKey(ps))
                return Dictionary[ps];
            else
                return "";
        }


        //--------------------------------------------
        public static AgeCategory GetAgeCategoryEnum(string str)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // Linear reverse scan with an exact, case-sensitive comparison. Text matching no
            // category gives NotDefined.
            foreach (KeyValuePair<AgeCategory, string> item in Dictionary)
            {
                if (item.Value == str)
                    return item.Key;
            }

            return AgeCategory.NotDefined; /*Return this value by default */
        }


        //-----------------------------------------
        public static List<string> GetAgeCategoryTextList()
        {
            // Capacity 4 is only a starting size, and the list grows to hold all seven texts.
            List<string> texts = new List<string>(4);

            if (!isDictionaryInit)
                InitDictionary();

            foreach (KeyValuePair<AgeCategory, string> entry in Dictionary)
            {
                texts.Add(entry.Value);
            }

            return texts;
        }


        //-----------------------------------------
        public static List<string> GetPAgeCategoryTextListWBT()
        {
            // Lists the text of every entry whose key is not NotDefined, in the dictionary's
            // enumeration order.
            List<string> texts = new List<string>(7);

            if (!isDictionaryInit)
                InitDictionary();

            foreach (KeyValuePair<AgeCategory, string> entry in Dictionary)
            {
                if (entry.Key != AgeCategory.NotDefined)
                    texts.Add(entry.Value);
            }

            return texts;
        }

        /// <summary>
        /// The month-range tokens do not follow the enum names: MonthsTo2Months is written as
        /// "1MonthsTo3Months" and MonthsTo6Months as "3MonthsTo6Months". GetEnumFromXMLString
        /// reverses exactly these strings, so both switches must change together.
        /// </summary>
        public static string GetXMLStringFromEnum(AgeCategory enumValue)
        {
            switch (enumValue)
            {
                case AgeCategory.NotDefined:
                    return "Undefined";
                case AgeCategory.NewBorn:
                    return "NewBorn";
                case AgeCategory.MonthsTo2Months:
                    return "1MonthsTo3Months";
                case AgeCategory.MonthsTo6Months:
                    return "3MonthsTo6Months";
                case AgeCategory.MonthsTo3Years:
                    return "6MonthsTo3Years";
                case AgeCategory.YearsTo11Years:
                    return "3YearsTo11Years";
                case AgeCategory.YearsTo16Years:
                    return "11YearsTo16Years";
                case AgeCategory.Adult:
                    return "Adult";
                default:
                    return "Undefined";
            }
        }

        /// <summary>
        /// An unknown or null token falls to the default case and gives NotDefined.
        /// </summary>
        public static AgeCategory GetEnumFromXMLString(string enumString)
        {
            switch (enumString)
            {
                case "Undefined":
                    return AgeCategory.NotDefined;
                case "NewBorn":
                    return AgeCategory.NewBorn;
                case "1MonthsTo3Months":
                    return AgeCategory.MonthsTo2Months;
                case "3MonthsTo6Months":
                    return AgeCategory.MonthsTo6Months;
                case "6MonthsTo3Years":
                    return AgeCategory.MonthsTo3Years;
                case "3YearsTo11Years":
                    return AgeCategory.YearsTo11Years;
                case "11YearsTo16Years":
                    return AgeCategory.YearsTo16Years;
                case "Adult":
                    return AgeCategory.Adult;
                default:
                    return AgeCategory.NotDefined; /* Return this value by default */
            }
        }

        /// <summary>
        /// Returns the shared field itself, so any change a caller makes to it is seen by every
        /// later lookup in this class.
        /// </summary>
        public static Dictionary<AgeCategory, string> GetDictionary()
        {
            if(!isDictionaryInit)
                InitDictionary();

            return Dictionary;
        }
    }
}
