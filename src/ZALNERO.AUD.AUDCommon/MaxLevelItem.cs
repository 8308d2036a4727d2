/*
 * Holds a frequency and an intensity, with the intensity floored once in the constructor: 72.9
 * becomes 72, and -3.2 becomes -4.
 */
using System;

namespace ZALNERO.AUD.AUDCommon
{
	public class MaxLevelItem
	{
		public double Intensity { get; set; }
		public double Frequency { get; set; }

		public MaxLevelItem(double intensity, double frequency)
		{
			// The public setter skips this rounding, so an intensity assigned later can keep its
			// fraction.
			Intensity = Math.Floor(intensity);
			Frequency = frequency;
		}
	} //cls
} //ns
