/*
 * Translates between enums of separate modules. LineType2LineStyle turns audiogram line types into
 * graph line styles, one style per ear for the plain line and for the masking line.
 * MHADampning2SecondaryFilterType turns a dampening step into the audiometer's secondary filter
 * setting. The two methods share no state and can be called in any order.
 */
#nullable enable
using System;
using DDS=ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using DGH=ZALNERO.Common.GeneralHardware;
using DIG=ZALNERO.Common.IaGraph;
using D2A=ZALNERO.AUD.AUDCommon.Enums;

namespace ZALNERO.AUD.AUDCommon
{
	public static class EnumHelper
	{
		/// <summary>
		/// Any line type not listed yields Invalid, so callers must
		/// treat Invalid as "draw nothing".
		/// </summary>
		public static DIG.LineStyle LineType2LineStyle(DDS.LineTypes lineTypes)
		{
			switch (lineTypes)
			{
				case DDS.LineTypes.LeftTypeLine:
					return DIG.LineStyle.EarLeft;
				case DDS.LineTypes.LeftMaskingLine:
					return DIG.LineStyle.MaskEarLeft;
				case DDS.LineTypes.RightTypeLine:
					return DIG.LineStyle.EarRight;
				case DDS.LineTypes.RightMaskingLine:
					return DIG.LineStyle.MaskEarRights;
				default:
					return DIG.LineStyle.Invalid;
			}
		}
		/// <summary>
		/// Each dampening step maps to the filter value with the same number of decibels, from off
		/// through 6, 12, 18 and 24 dB.
		/// </summary>
		public static DGH.Audiometer.SecondaryFilterType MHADampning2SecondaryFilterType(D2A.MHADampning value)
		{
			switch (value)
			{
				case D2A.MHADampning.None:
					return DGH.Audiometer.SecondaryFilterType.SecondaryFOff;
				case D2A.MHADampning.Six:
					return DGH.Audiometer.SecondaryFilterType.SecondaryF6dB;
				case D2A.MHADampning.Twelve:
					return DGH.Audiometer.SecondaryFilterType.SecondaryF12dB;
				case D2A.MHADampning.Eighteen:
					return DGH.Audiometer.SecondaryFilterType.SecondaryF18dB;
				case D2A.MHADampning.Twentyfour:
					return DGH.Audiometer.SecondaryFilterType.SecondaryF24dB;
				// Unlike LineType2LineStyle, which falls back to Invalid, an unlisted dampening
				// value throws, so callers passing a cast or newly added value get an exception
				// instead of a silent default.
				default:
					throw new ArgumentOutOfRangeException(nameof(value));
			}
		}
	}
}
