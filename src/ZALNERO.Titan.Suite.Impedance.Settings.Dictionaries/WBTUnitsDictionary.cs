/*
 * Maps WBT display units (compliance, mmho and absorbance) to resource texts and back, through a
 * static dictionary filled on first use. Unlike the other maps in this document, it has no XML
 * conversion. NOT_SELECTED stands for an unlisted or unmatched unit.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.Settings.Dictionaries
{
    public class WBTUnitsDictionary
    {
        private static Dictionary<WBTUnits, string> Dictionary = new Dictionary<WBTUnits, string>(3); //>3< in the constructor is onlly the capacity, not number of entries
        private static bool isDictionaryInit = false;

        private WBTUnitsDictionary() { }


        //---------------------------------
        private static void InitDictionary()
        {
            // The flag is set before the Adds. A repeated fill would throw on the duplicate keys,
            // so every caller checks it first.
            isDictionaryInit = true;

            Dictionary.Add(WBTUnits.COMPLIANCE_VALUE, ImpCommon.Properties.Resources.ml_ml);
            Dictionary.Add(WBTUnits.MMHO_SQUARE_CM, ImpCommon.Properties.Resources.mmho_ml);
            Dictionary.Add(WBTUnits.ABSORBANCE_VALUE, ImpCommon.Properties.Resources.StringAbsorbance);
        }


        //-------------------------------------------
        public static string GetWBTUnitsText(WBTUnits unit)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // NOT_SELECTED and other unlisted units give an empty string.
            if (Dictionary.ContainsKey(unit))
                return Dictionary[unit];
            else
                return "";
        }

        //-------------------------------------------
        public static WBTUnits GetWBTUnitsEnum(string str)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // Exact, case-sensitive text match. Unknown text gives NOT_SELECTED.
            foreach (KeyValuePair<WBTUnits, string> item in Dictionary)
            {
                if (item.Value == str)
                    return item.Key;
            }

            return WBTUnits.NOT_SELECTED; /*Return this value by default */
        } 

        //--------------------------------------------
        public static List<string> GetWBTUnitsTextList()
        {
            // The three texts come out in the dictionary's enumeration order.
            List<string> texts = new List<string>(3);

            if (!isDictionaryInit)
                InitDictionary();

            foreach (KeyValuePair<WBTUnits, string> entry in Dictionary)
            {
                texts.Add(entry.Value);
            }

            return texts;
        }

    }
}
