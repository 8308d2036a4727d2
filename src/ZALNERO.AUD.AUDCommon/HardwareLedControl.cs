/*
 * Drives a colored LED on the connected hardware to show the active ear side. The constructor
 * picks the LED implementation once, from the hardware's LED interface and product ID, and keeps
 * it for the object's lifetime. Later calls only set its State, and only while the hardware
 * reports it is connected. A null hardware or an unsupported product gets a dummy LED.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Drawing;
using DGH=ZALNERO.Common.GeneralHardware;
using DTMC=Seldavex.Common.HardwareTools.ColoredControlLed;
using T2=System.Tuple<System.Enum, System.Drawing.Color>;

namespace ZALNERO.AUD.AUDCommon
{
	using SELDAVEX=ZALNERO.Common.GeneralSuiteAndModuleInterface;
	public class HardwareLedControl
	{
		private readonly DGH.IGeneralHardware? hardware;
		private readonly DTMC.IColoredControlLed coloredControlLed;

		public HardwareLedControl(DGH.IGeneralHardware? hardware) {
			this.hardware = hardware;
			// Both lookups use null-conditional access, so a null hardware passes null for the
			// interface and the product ID, and the factory then returns the dummy LED.
			coloredControlLed = CreateColoredControlLed(hardware?.GetInterface<DGH.Auxiliary.ILedControl>(), hardware?.ProductId);
		}

		public void SetLedFromEarSide(SELDAVEX.EarSide earSide) {
			// A null hardware makes the condition false through the ?? fallback, so the call does
			// nothing and no state is stored while disconnected.
			if (hardware?.Connected ?? false) {
				coloredControlLed.State = earSide;
			}
		}

		public void ResetLed() {
			if (hardware?.Connected ?? false) {
				coloredControlLed.State = SELDAVEX.EarSide.None;
			}
		}

		private static DTMC.IColoredControlLed CreateColoredControlLed(DGH.Auxiliary.ILedControl? ledControl, int? productId) {
			if(ledControl is null) {
				return new DTMC.DummyColoredControlLed();
			}
			// Product IDs 6, 17 and 18 get a full LED; the two branches differ only in the color
			// passed as the second argument, Green for 6 and Aqua for 17 and 18. Any other ID,
			// including a null one, falls to the dummy.
			switch(productId) {
				case 6:
					return new DTMC.FullColoredControlLed(ledControl, Color.Green, ColorMap());
				case 17:
				case 18:
					return new DTMC.FullColoredControlLed(ledControl, Color.Aqua, ColorMap());
				default:
					return new DTMC.DummyColoredControlLed();
			}
		}

		/// <summary>
		/// Pairs each headphone ear side with Green. The iterator builds a new sequence on each
		/// call, so the two full-LED branches do not share one instance.
		/// </summary>
		private static IEnumerable<T2> ColorMap() {
			yield return new T2(SELDAVEX.EarSide.PhonesLeft, Color.Green);
			yield return new T2(SELDAVEX.EarSide.PhonesRight, Color.Green);
			yield return new T2(SELDAVEX.EarSide.PhonesBoth, Color.Green);
		}
	}
}
