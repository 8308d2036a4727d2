/*
 * Adapts SharpZipLib's bzip2 streams to ICompressor, reported as method Bzip2 (3).
 */
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace Syrora.Compress
{
    /// <summary>
    /// Compresses with bzip2, the method of the data the instrument keeps.
    /// </summary>
    internal class Bzip2Compressor : ICompressor
    {
        public CompressionMethod CompressionMethod
        {
            get { return CompressionMethod.Bzip2; }
        }

        public void Compress(Stream input, Stream output)
        {
            // IsStreamOwner false keeps the caller's output open; disposing the wrapper writes the
            // final block, so output is complete only after the using ends.
            using (var bzip2 = new BZip2OutputStream(output) { IsStreamOwner = false })
            {
                input.CopyTo(bzip2);
            }
        }

        public void Decompress(Stream input, Stream output)
        {
            // Leaves the caller's input stream open.
            using (var bunzip2 = new BZip2InputStream(input) { IsStreamOwner = false })
            {
                bunzip2.CopyTo(output);
            }
        }
    }
}
