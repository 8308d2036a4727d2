/*
 * Adapts .NET's DeflateStream to ICompressor, reported as method Deflate (2).
 */
using System.IO;
using System.IO.Compression;

namespace Syrora.Compress
{
    /// <summary>
    /// Compresses with Deflate (RFC 1951, no zlib or gzip wrapper).
    /// </summary>
    internal class DeflateCompressor : ICompressor
    {
        public CompressionMethod CompressionMethod
        {
            get { return CompressionMethod.Deflate; }
        }

        public void Compress(Stream input, Stream output)
        {
            // The true argument keeps output open; disposing the stream writes the last block, so
            // output is complete only after the using ends.
            using (var deflate = new DeflateStream(output, CompressionLevel.Optimal, true))
            {
                input.CopyTo(deflate);
            }
        }

        public void Decompress(Stream input, Stream output)
        {
            // Leaves the caller's input stream open.
            using (var inflate = new DeflateStream(input, CompressionMode.Decompress, true))
            {
                inflate.CopyTo(output);
            }
        }
    }
}
