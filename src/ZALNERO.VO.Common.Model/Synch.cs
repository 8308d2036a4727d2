/*
 * Produces timestamps in milliseconds or microseconds, measured from the first call, using the
 * Windows high-resolution performance counter. Both methods share one lazily captured frequency
 * and starting count, so their values share the same zero point.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.VO.Common.Model
{
	/// <summary>
	/// All frame are stamp with time now
	/// </summary>
	public static class Synch
	{
		#region Public Methods

		[DllImport("KERNEL32")]
		private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceFrequency(out long lpFrequency);

		private static long Freq;
		private static long FirstTime;

		public static long GetTimeStamp()
		{
			// Freq is zero only until the first call, so this block records the start count once;
			// every later reading is relative to it.
			if (Freq == 0)
			{
				QueryPerformanceFrequency(out Freq);
				QueryPerformanceCounter(out FirstTime);
			}

			long lpPerformanceCount;
			QueryPerformanceCounter(out lpPerformanceCount);
			// Example: with Freq 10,000,000 and 25,000,000 ticks since the start, 2.5 seconds
			// becomes 2500 ms.
			return (long) (((double) (lpPerformanceCount - FirstTime)/Freq)*1000);
		}

		public static long GetTimeStamp_uS()
		{
			if (Freq == 0)
			{
				QueryPerformanceFrequency(out Freq);
				QueryPerformanceCounter(out FirstTime);
			}

			long lpPerformanceCount;
			QueryPerformanceCounter(out lpPerformanceCount);
			return (long) (((double) (lpPerformanceCount - FirstTime)/Freq)*1000000);
		}
		#endregion
	}
}
