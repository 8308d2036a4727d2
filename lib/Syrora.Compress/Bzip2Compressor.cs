using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace Syrora.Compress
{
    /// <summary>
    /// BZip2 compression (SharpZipLib), block size 9; the streams stay open.
    /// </summary>
    internal class Bzip2Compressor : ICompressor
    {
        /// <summary>Gets <see cref="CompressionMethod.Bzip2"/>.</summary>
        public CompressionMethod CompressionMethod => CompressionMethod.Bzip2;

        /// <summary>Compresses <paramref name="input"/> into <paramref name="output"/>.</summary>
        public void Compress(Stream input, Stream output)
        {
            BZip2.Compress(input, output, false, 9);
        }

        /// <summary>Decompresses <paramref name="input"/> into <paramref name="output"/>.</summary>
        public void Decompress(Stream input, Stream output)
        {
            BZip2.Decompress(input, output, false);
        }
    }
}
