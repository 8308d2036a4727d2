using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Syrora.Compress
{
    /// <summary>
    ///     Create compressor and helper callses
    /// </summary>
    internal static class CompressorFactory
    {
        /// <summary>
        ///     Compressor object implementing the requested method via lookup or generation
        /// </summary>
        private static readonly Dictionary<CompressionMethod, ICompressor> compressors =
            new Dictionary<CompressionMethod, ICompressor>();

        /// <summary>
        ///     Compress data and write header + data to stream
        /// </summary>
        /// <param name="uncompressedData">The stream of data to compress</param>
        /// <param name="outputStream">The stream to write compressed data and header to</param>
        /// <param name="compressor">The compressor to use in compress method</param>
        public static void CompressWithHeader(Stream uncompressedData, Stream outputStream,
            ICompressor compressor)
        {
            // Compresses into memory first because the header needs the compressed length before
            // any payload is written.
            using (var returnStream = new MemoryStream())
            {
                // The whole input is compressed from its start, so the stream must be seekable.
                uncompressedData.Position = 0;
                compressor.Compress(uncompressedData, returnStream);

                returnStream.Position = 0;
                // leaveOpen keeps the caller's stream open after the writer is disposed.
                using (var output =
                    new BinaryWriter(outputStream, Encoding.UTF8, true))
                {
                    // Header is three little-endian Int32 values (12 bytes). The first is the
                    // total record size: 500 compressed bytes give 512.
                    output.Write((int) returnStream.Length + 12);
                    output.Write((int) compressor.CompressionMethod);
                    // Uses the full stream length, matching the compression from position 0.
                    output.Write((int) uncompressedData.Length);
                    // GetBuffer can be larger than the written data, so only Length bytes are
                    // copied.
                    output.Write(returnStream.GetBuffer(), 0, (int) returnStream.Length);
                }
            }
        }

        /// <summary>
        ///     Decompress data and write decompressed data to stream
        /// </summary>
        /// <param name="compressedData">Stream to decompress</param>
        /// <param name="outputStream">Stream to write decompressed data example = XML</param>
        /// <param name="compressor">The compressor to use in the decompress operation</param>
        public static void DecompressWithHeader(Stream compressedData, Stream outputStream,
            ICompressor compressor)
        {
            using (var compressedStream =
                new BinaryReader(compressedData, Encoding.UTF8, true))
            {
                compressedData.Position = 0;

                var compressedLength = compressedStream.ReadInt32();
                // Only -1 is rejected here, and other lengths are accepted as stored.
                if (compressedLength == -1)
                    throw new InvalidDataException("Compressed length is invalid.");

                // Only the stored record size is decoded, so bytes after the record are left
                // untouched in the caller's stream. The stream must be seekable.

                var compressionMethod = compressedStream.ReadInt32();
                if (compressionMethod != (int) compressor.CompressionMethod)
                    throw new InvalidDataException("Decompression method is invalid.");

                // Read to move the stream past the 12-byte header, so decoding starts at offset
                // 12.
                var uncompressedLength = compressedStream.ReadInt32();
                using (var payload = new MemoryStream(compressedStream.ReadBytes(compressedLength - 12)))
                    compressor.Decompress(payload, outputStream);
            }
        }

        /// <summary>
        ///     Return a valid compression object for the requested type
        ///     not made before and stored for reuse when asked again
        /// </summary>
        /// <param name="method">The compression method to return object as buddy implement compressor interface</param>
        /// <returns>Object implementing the requested compression method</returns>
        /// <exception cref="ArgumentException">Thrown if unknown method is requested as compression set</exception>
        public static ICompressor GetCompressor(CompressionMethod method)
        {
            // One instance per method is created on first request and then reused.
            ICompressor compressor;
            if (compressors.TryGetValue(method, out compressor))
                return compressor;

            switch (method)
            {
                case CompressionMethod.Ppmd:
                    compressor = new PpmdCompressor();
                    compressors[method] = compressor;
                    break;
                case CompressionMethod.Deflate:
                    compressor = new DeflateCompressor();
                    compressors[method] = compressor;
                    break;
                case CompressionMethod.Bzip2:
                    compressor = new Bzip2Compressor();
                    compressors[method] = compressor;
                    break;
                default:
                    throw new ArgumentException("Unknown compression type.");
            }

            return compressor;
        }

        /// <summary>
        ///     Check if data in stream is compressed by this datacompression framework
        ///     Current detection expects the PPMD compression method, a compressed length equal to the
        ///     stream length and an uncompressed length that is not negative
        /// </summary>
        /// <param name="dataStream">The compressed data stream to check</param>
        /// <returns>Returning true if all tests pass, false if not</returns>
        public static bool IsCompressed(Stream dataStream)
        {
            // Data must be long enough to contain the header
            if (dataStream.Length < 12)
                return false;
            using (var input =
                new BinaryReader(dataStream, Encoding.UTF8, true))
            {
                dataStream.Position = 0;
                var compressedLength = input.ReadInt32();
                var method = input.ReadInt32();
                var uncompressedLength = input.ReadInt32();
                dataStream.Position = 0;
                // The length check holds only when the stream contains exactly one record as
                // CompressWithHeader writes it. Position is reset so the caller reads from the
                // start.
                return method == 1 && compressedLength == dataStream.Length &&
                       uncompressedLength >= 0;
            }
        }
    }
}
