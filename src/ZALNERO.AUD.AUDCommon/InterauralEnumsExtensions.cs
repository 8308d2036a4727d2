/*
 * Extension methods that convert between masking enums and their audiogram or command
 * counterparts, plus one-line value tests on those enums and on doubles. The conversions are not
 * all inverses: several inputs can fall onto one output, so a round trip can lose the original
 * value. Unlisted or out-of-range inputs never throw; each switch falls back to a neutral value
 * such as NotAvalible, Undefined, Na, Off, Other or an empty string.
 */
using DDS=ZALNERO.Common.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDCommon
{
	public static class InterauralEnumsExtensions
	{

		public static MaskingChannel2Type GetMaskingChannel2Type(this Enums.PresentationState P)
		{
			switch (P)
			{
				case Enums.PresentationState.Manual:
					return MaskingChannel2Type.Manual;

				case Enums.PresentationState.Reverse:
					return MaskingChannel2Type.Reverse;

				case Enums.PresentationState.Simultanious:
					return MaskingChannel2Type.Simultaneous;

				case Enums.PresentationState.Alternate:
					return MaskingChannel2Type.Alternated;

				default:
					// Any presentation state besides the four listed returns NotAvalible instead
					// of throwing.
					return MaskingChannel2Type.NotAvalible;
			} //switch
		} //fn GetMaskingChannel2Type

		public static string GetStatusText(this MaskingStatusColor M)
		{
			switch (M)
			{
				case MaskingStatusColor.Amber:
					return Properties.Resources.TextTooLittleMasking;
				case MaskingStatusColor.AmberHigh:
					return Properties.Resources.TextTooMuchMasking;
				case MaskingStatusColor.Purple:
					return Properties.Resources.TextMaskingNotPossible;
				// Green, Yellow, Transparent, Gray and any other unlisted color have no status
				// message and return an empty string.
				default:
					return "";
			} //switch color
		} //fn GetStatusText

		public static Enums.CommandIds GetCommandId(this MaskingHelperType M)
		{
			switch (M)
			{
				case MaskingHelperType.Automatic:
					return Enums.CommandIds.MaskingHelpAuto;
				case MaskingHelperType.Help:
					return Enums.CommandIds.MaskingHelpOn;
				case MaskingHelperType.Off:
					return Enums.CommandIds.MaskingHelpOff;
				default:
					return Enums.CommandIds.Undefined;
			} //switch mode
		} //fn GetCommandId


		/// <summary>
		/// Help, Automatic and Off round-trip through GetMaskingHelperType, but any other helper
		/// value becomes Na, and Na maps back to Off.
		/// </summary>
		public static MaskingOverrideType GetOverrideType(this MaskingHelperType M)
		{
			switch(M)
			{
				case MaskingHelperType.Help:
					return MaskingOverrideType.Help;
				case MaskingHelperType.Automatic:
					return MaskingOverrideType.Auto;
				case MaskingHelperType.Off:
					return MaskingOverrideType.Off;
				default:
					return MaskingOverrideType.Na;
			} //switch
		} //fn GetOverrideType


		public static MaskingHelperType GetMaskingHelperType(this MaskingOverrideType M)
		{
			switch(M)
			{
				case MaskingOverrideType.Off:
				// Na and Off are merged, so a value converted with GetOverrideType and back cannot
				// be told apart from an explicit Off.
				case MaskingOverrideType.Na:
					return MaskingHelperType.Off;
				case MaskingOverrideType.Help:
					return MaskingHelperType.Help;
				case MaskingOverrideType.Auto:
					return MaskingHelperType.Automatic;
				default:
					return MaskingHelperType.Off;
			} //switch M
		} //fn GetMaskingHelperType


		public static DDS.ConductionTypes GetConductionTypes(this MaskingTransducer M)
		{
			switch (M)
			{
				case MaskingTransducer.TDH:
					return DDS.ConductionTypes.AirConduction;
				case MaskingTransducer.Bone:
					return DDS.ConductionTypes.BoneConduction;
				case MaskingTransducer.FF:
					return DDS.ConductionTypes.FreeField;
				case MaskingTransducer.Inserts:
				case MaskingTransducer.InsertMasking:
					// Inserts and InsertMasking both become Inserts; GetMaskingTransducer returns
					// Inserts, so InsertMasking is lost on a round trip.
					return DDS.ConductionTypes.Inserts;
				case MaskingTransducer.Other:
				default:
					return DDS.ConductionTypes.NotSet;
			} //switch M
		} //fn GetConductionTypes


		public static MaskingTransducer GetMaskingTransducer(this DDS.ConductionTypes C)
		{
			switch (C)
			{
				case DDS.ConductionTypes.AirConduction:
					return MaskingTransducer.TDH;
				case DDS.ConductionTypes.BoneConduction:
					return MaskingTransducer.Bone;
				case DDS.ConductionTypes.FreeField:
					return MaskingTransducer.FF;
				case DDS.ConductionTypes.Inserts:
					return MaskingTransducer.Inserts;
				case DDS.ConductionTypes.NotSet:
				// NotSet and any unknown conduction type become Other, which GetConductionTypes
				// turns back into NotSet.
				default:
					return MaskingTransducer.Other;
			} //switch C
		} //fn GetMaskingTransducer

		/// <summary>
		/// Returns a color name as a string: the four listed non-warning colors give "Black", both
		/// amber levels "Orange", Purple "Purple", and any other value "Pink".
		/// </summary>
		public static string GetColorName(this MaskingStatusColor C)
		{
			switch (C)
			{
				case MaskingStatusColor.Green:
				case MaskingStatusColor.Yellow:
				case MaskingStatusColor.Transparent:
				case MaskingStatusColor.Gray:
					return "Black";
				case MaskingStatusColor.Amber:
				case MaskingStatusColor.AmberHigh:
					return "Orange";
				case MaskingStatusColor.Purple:
					return "Purple";
				default:
					return "Pink";
			} //switch C
		} //fn GetColorName

		public static bool IsNo(this MaskingResult M)
		{
			return M == MaskingResult.No;
		}

		public static bool IsYes(this MaskingResult M)
		{
			return M == MaskingResult.Yes;
		}

		public static bool IsMaybe(this MaskingResult M)
		{
			return M == MaskingResult.Maybe;
		}


		public static bool IsInserts(this MaskingTransducer M)
		{
			return M == MaskingTransducer.Inserts;
		}

		public static bool IsTDH(this MaskingTransducer M)
		{
			return M == MaskingTransducer.TDH;
		}

		public static bool IsBone(this MaskingTransducer M)
		{
			return M == MaskingTransducer.Bone;
		}

		public static bool IsFF(this MaskingTransducer M)
		{
			return M == MaskingTransducer.FF;
		}

		public static bool IsInsertMasking(this MaskingTransducer M)
		{
			return M == MaskingTransducer.InsertMasking;
		}


		public static bool IsTone(this MaskingChannelInput M)
		{
			return M == MaskingChannelInput.Tone;
		}

		public static bool IsWarbleTone(this MaskingChannelInput M)
		{
			return M == MaskingChannelInput.WarbleTone;
		}

		public static bool IsNB(this MaskingChannelInput M)
		{
			return M == MaskingChannelInput.NB;
		}


		public static bool IsLeft(this MaskingChannelEar M)
		{
			return M == MaskingChannelEar.Left;
		}

		public static bool IsRight(this MaskingChannelEar M)
		{
			return M == MaskingChannelEar.Right;
		}


		public static bool IsManual(this MaskingChannel2Type M)
		{
			return M == MaskingChannel2Type.Manual;
		}

		public static bool IsReverse(this MaskingChannel2Type M)
		{
			return M == MaskingChannel2Type.Reverse;
		}

		public static bool IsAlternated(this MaskingChannel2Type M)
		{
			return M == MaskingChannel2Type.Alternated;
		}

		public static bool IsSimultaneous(this MaskingChannel2Type M)
		{
			return M == MaskingChannel2Type.Simultaneous;
		}

		public static bool IsHelp(this MaskingHelperType M)
		{
			return M == MaskingHelperType.Help;
		}

		public static bool IsAutomatic(this MaskingHelperType M)
		{
			return M == MaskingHelperType.Automatic;
		}

		/// <summary>
		/// Compares against int.MinValue held as a double, which is exactly -2147483648. NaN never
		/// equals it, so IsNotIntMin returns true for NaN.
		/// </summary>
		public static bool IsNotIntMin(this double D)
		{
			return D != int.MinValue;
		}

		public static bool IsIntMin(this double D)
		{
			return D == int.MinValue;
		}

		/// <summary>
		/// Exact floating-point test against an offset from int.MinValue. For example, with
		/// addValue 5 only -2147483643 matches, and a value reached by arithmetic with rounding
		/// error will not.
		/// </summary>
		public static bool IsIntMin(this double D, double addValue)
		{
			return D == int.MinValue + addValue;
		}

		public static bool IsIntMin(this int D)
		{
			return D == int.MinValue;
		}

		public static bool IsNotIntMin(this int D)
		{
			return D != int.MinValue;
		}

		/// <summary>
		/// Wraps double.IsNaN so it can be chained; NaN compares unequal to everything, so a ==
		/// check against NaN would always fail.
		/// </summary>
		public static bool IsNaN(this double D)
		{
			return double.IsNaN(D);
		}

		public static bool NotNaN(this double D)
		{
			return !double.IsNaN(D);
		}

	} //extentions
} //ns
