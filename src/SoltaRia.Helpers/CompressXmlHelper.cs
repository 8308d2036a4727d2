/*
 * Compresses an XmlDocument with the Ppmd compressor. The document is saved to a memory stream,
 * rewound and compressed into a second stream. One overload returns those bytes. The other writes
 * them to a BinaryWriter only when they fit under 3000000 minus maxAllowedLength, and reports
 * whether it wrote them.
 */
using System.IO;
using System.Xml;
using Syrora.Compress;

namespace SoltaRia.Helpers {
	internal static class CompressXmlHelper {
		#region Internal Methodes

		internal static byte[] CompressXmlToBytes(XmlDocument xml) {
			ICompressor compressor = CompressorFactory.GetCompressor(CompressionMethod.Ppmd);
			int sourceSize = xml.InnerXml.Length;

			// The InnerXml length only sets the initial capacity; both streams grow as needed.
			MemoryStream sourceStream = new MemoryStream(sourceSize);
			MemoryStream resultStream = new MemoryStream(sourceSize);

			xml.Save(sourceStream);
			sourceStream.Position = 0;

			compressor.Compress(sourceStream, resultStream);
			resultStream.Position = 0;
			// ToArray returns exactly the compressed data, unlike the whole internal buffer.
			return resultStream.ToArray();
		}

		internal static bool CompressXmlToBytes(XmlDocument xml, ref BinaryWriter bw, int maxAllowedLength) {
			ICompressor compressor = CompressorFactory.GetCompressor(CompressionMethod.Ppmd);
			int sourceSize = xml.InnerXml.Length;

			MemoryStream sourceStream = new MemoryStream(sourceSize);
			MemoryStream resultStream = new MemoryStream(sourceSize);

			xml.Save(sourceStream);
			sourceStream.Position = 0;

			compressor.Compress(sourceStream, resultStream);
			resultStream.Position = 0;

			bool retcode = false;
			// Example: with a maxAllowedLength of 1000000, at most 2000000 compressed bytes are
			// written; GetBuffer is cut to Length, so spare capacity is not written.
			if (resultStream.Length <= 3000000 - maxAllowedLength) {
				retcode = true;
				bw.Write(resultStream.GetBuffer(), 0, (int)resultStream.Length);
			}
			return retcode;

		}

		#endregion
	}
}
