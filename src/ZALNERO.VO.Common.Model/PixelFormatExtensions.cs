/*
 * Maps a GDI+ pixel format to its bits per pixel for the three formats it names.
 */
using System.Diagnostics;
using System.Drawing.Imaging;

namespace ZALNERO.VO.Common.Model
{
	public static class PixelFormatExtensions
	{
		[DebuggerStepThrough]
		public static int BitsPerPixel(this PixelFormat pixelFormat)
		{
			switch (pixelFormat)
			{
				case PixelFormat.Format24bppRgb:
					return 24;
				case PixelFormat.Format32bppArgb:
					return 32;
				case PixelFormat.Format8bppIndexed:
					return 8;
				// Every other format, including 16-bit or 48-bit ones, falls back to 32.
				default:
					return 32;
			}
		}
	}
}
