/*
 * Decompresses bytes through the native NyxZip library and decodes the result with the system's
 * default encoding.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SoltaRia.Helpers {
	internal static class ZipWrapper {

		[DllImport("NyxZip.dll", CharSet = CharSet.Ansi)]
		static private extern void zip(string strToZip,
														   byte[] strZipped,
														   ref int nSize);
		[DllImport("NyxZip.dll", CharSet = CharSet.Auto)]
		static private extern void unzip(byte[] strToUnZip,
																byte[] strResult,
																ref int nSize);

		static public string UnZip(byte[] Zipped) {
			int zippedLength;
			zippedLength = Zipped.Length;
			int Size = zippedLength;
			// The first call passes a null buffer, and whatever it leaves in Size sets the length
			// of bBuffer for the second call.
			unzip(Zipped, null, ref Size);
			byte[] bBuffer = new byte[Size];
			unzip(Zipped, bBuffer, ref zippedLength);

			return System.Text.Encoding.Default.GetString(bBuffer);
		}
	}
}
