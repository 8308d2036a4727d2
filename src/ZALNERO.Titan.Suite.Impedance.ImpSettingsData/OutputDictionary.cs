/*
 * Maps the Output enum (ipsilateral or contralateral) to display texts from the shared resources,
 * to fixed XML tokens, and back again. A static dictionary backs the text lookups and is filled
 * lazily by whichever of those lookups runs first. The short-format and XML conversions skip the
 * dictionary and use an if or switches instead.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class OutputDictionary
    {
        /// <summary>
        /// Holds only the two entries added by InitDictionary, so NOT_DEFINED never has a text
        /// here.
        /// </summary>
        private static Dictionary<Output, string> Dictionary = new Dictionary<Output, string>(3); //>3< in the constructor is onlly the capacity, not number of entries
        private static bool isDictionaryInit = false;

        private OutputDictionary() { }


        //---------------------------------
        private static void InitDictionary()
        {
            // The flag is set before the Adds. Dictionary.Add throws on a duplicate key, so each
            // caller tests the flag to fill the dictionary only once.
            isDictionaryInit = true;

            Dictionary.Add(Output.IPSILATERAL, ImpCommon.Properties.Resources.Ipsi);
            Dictionary.Add(Output.CONTRALATERAL, ImpCommon.Properties.Resources.Contra);
        }


        //-------------------------------------------
        public static string GetOutputText(Output ps)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // NOT_DEFINED and any value without an entry give an empty string instead of an
            // exception.
            if (Dictionary.ContainsKey(ps))
                return Dictionary[ps];
            else
                return "";
        }


        //-------------------------------------------
        public static string GetOutputTextAsSmallFormat(Output ps)
        {
            // Any value other than IPSILATERAL, including NOT_DEFINED, gets the contralateral
            // short text.
            if (ps == Output.IPSILATERAL)
                return ImpCommon.Properties.Resources.IpsiSmallFormat;
            else
                return ImpCommon.Properties.Resources.ContraSmallFormat;
        }


        //-------------------------------------------
        public static Output GetOutputEnum(string str)
        {
            if (!isDictionaryInit)
                InitDictionary();

            // This is a linear reverse scan with an exact, case-sensitive comparison, and text
            // matching neither entry gives NOT_DEFINED.
            foreach (KeyValuePair<Output, string> item in Dictionary)
            {
                if (item.Value == str)
                    return item.Key;
            }

            return Output.NOT_DEFINED; /*Return this value by default */
        }


        //--------------------------------------------
        public static List<object> GetOutputTextList()
        {
            List<object> texts = new List<object>(4);

            if (!isDictionaryInit)
                InitDictionary();

            foreach (KeyValuePair<Output, string> entry in Dictionary)
            {
                texts.Add(entry.Value);
            }

            return texts;
        }

        /// <summary>
        /// These tokens are fixed literals and do not depend on the resource texts.
        /// GetEnumFromXMLString reads each one back to the same value, for example "Contra" gives
        /// CONTRALATERAL.
        /// </summary>
        public static string GetXMLStringFromEnum(Output enumValue)
        {
            switch (enumValue)
            {
                case Output.IPSILATERAL:
                    return "Ipsi";
                case Output.CONTRALATERAL:
                    return "Contra";
                default:
                    return "Undefined";
            }
        }

        public static Output GetEnumFromXMLString(string enumString)
        {
            switch (enumString)
            {
                case "Ipsi":
                    return Output.IPSILATERAL;
                case "Contra":
                    return Output.CONTRALATERAL;
                default:
                    return Output.NOT_DEFINED; /* Return this value by default */
            }
        }
    }
}
