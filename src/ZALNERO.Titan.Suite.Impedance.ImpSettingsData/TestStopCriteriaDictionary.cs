/*
 * Maps the TestStopCriteria values to their localized display texts from the resources and back,
 * filling the static dictionary on first use.
 */
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
	public class TestStopCriteriaDictionary
	{
		#region static members
		private static bool isDictionaryInit = false;
		private static Dictionary<TestStopCriteria, string> Dictionary = new Dictionary<TestStopCriteria, string>(4);
		#endregion

		#region ctors
		private TestStopCriteriaDictionary()
		{
		}
		#endregion ctors

		private static void InitDictionary()
		{
			isDictionaryInit = true;

			Dictionary.Add(TestStopCriteria.Sensitive, ImpCommon.Properties.Resources.Sensitive);
			Dictionary.Add(TestStopCriteria.Normal, ImpCommon.Properties.Resources.Normal);
			Dictionary.Add(TestStopCriteria.Robust, ImpCommon.Properties.Resources.Robust);
			Dictionary.Add(TestStopCriteria.VerySensitive, ImpCommon.Properties.Resources.Very_Sensitive);

		}

		public static string GetTestStopCriteriaText(TestStopCriteria ps)
		{
			// The table is filled on the first lookup; the flag keeps InitDictionary from adding
			// the same keys again, which Dictionary.Add would reject with an exception.
			if (!isDictionaryInit)
				InitDictionary();

			if (Dictionary.ContainsKey(ps))
			{
				return Dictionary[ps];
			}
			else
				return "";
		}

		public static TestStopCriteria GetTestStopCriteriaEnum(string str)
		{
			if (!isDictionaryInit)
				InitDictionary();

			// The reverse lookup scans the four entries for an exact, case-sensitive match; a text
			// not in the table yields TestStopCriteria.None, just as an unmapped value yields ""
			// above.
			foreach (KeyValuePair<TestStopCriteria, string> item in Dictionary)
			{
				if (item.Value == str)
					return item.Key;
			}
			return TestStopCriteria.None;
		}


	}//class
}
