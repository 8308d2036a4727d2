/*
 * Converts WBRScale values to display texts, plain numbers and back. The four fixed mPa scales map
 * to 50, 100, 150 and 200, while the text table also holds the two autoscale modes. The table is
 * filled lazily on the first text lookup, guarded by a static flag in the same way as
 * TestStopCriteriaDictionary.
 */
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon.Properties;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
	public class WBRScaleDictionary
	{
		#region static members
		private static bool isDictionaryInit = false;

		private static Dictionary<WBRScale, string> Dictionary = new Dictionary<WBRScale, string>(11);

		#endregion

		#region ctors

		public WBRScaleDictionary()
		{
		}

		#endregion

		private static void InitDictionary()
		{
			isDictionaryInit = true;

			Dictionary.Add(WBRScale.mPa_50, Resources._50_mPa);
			Dictionary.Add(WBRScale.mPa_100, Resources._100_mPa);
			Dictionary.Add(WBRScale.mPa_150, Resources._150_mPa);
			Dictionary.Add(WBRScale.mPa_200, Resources._200_mPa);
			Dictionary.Add(WBRScale.AutoScaleAll, Resources.Autoscale_All);
			Dictionary.Add(WBRScale.AutoScaleSingle, Resources.AutoscaleSingle);
		}

		public static int GetWBRScaleAsInt(WBRScale scale)
		{
			// Every value outside the four fixed scales, such as AutoScaleAll or None, falls back
			// to 200, the largest fixed scale.
			switch (scale)
			{
				case WBRScale.mPa_50:
					return 50;
				case WBRScale.mPa_100:
					return 100;
				case WBRScale.mPa_150:
					return 150;
				case WBRScale.mPa_200:
					return 200;
				default:
					return 200;
			}
		}
		public static string GetWBRScaleAsStringOnly(WBRScale scale)
		{
			// Uses the same fallback as GetWBRScaleAsInt, so AutoScaleSingle yields "200".
			switch (scale)
			{
				case WBRScale.mPa_50:
					return "50";
				case WBRScale.mPa_100:
					return "100";
				case WBRScale.mPa_150:
					return "150";
				case WBRScale.mPa_200:
					return "200";
					default:
					return "200";
			}	
		}
		public static string GetWBRScaleText(WBRScale wbrScale)
		{
			if (!isDictionaryInit)
				InitDictionary();

			if (Dictionary.ContainsKey(wbrScale))
			{
				return Dictionary[wbrScale];
			}
			else
				return "";
		}

		public static WBRScale GetWBRScaleEnum(string str)
		{
			if (!isDictionaryInit)
				InitDictionary();

			// Looks for an exact text match among the six entries; an unknown text returns
			// WBRScale.None.
			foreach (KeyValuePair<WBRScale, string> item in Dictionary)
			{
				if (item.Value == str)
					return item.Key;
			}
			return WBRScale.None;
		}
		public static List<string> GetWBRScaleTextList()
		{
			// A new list is built on each call, so callers may change it without touching the
			// table; once filled it holds the six texts.
			List<string> names = new List<string>(7);
			if (!isDictionaryInit)
				InitDictionary();

			foreach (KeyValuePair<WBRScale, string> item in Dictionary)
			{
				names.Add(item.Value);
			}
			return names;
		}
	}//class
}
