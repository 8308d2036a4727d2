using System.IO;

namespace Syrora.Compress
{
    /// <summary>
    /// A compression method: compresses one stream into another and back.
    /// </summary>
    internal interface ICompressor
    {
        /// <summary>Gets the method this compressor uses.</summary>
        CompressionMethod CompressionMethod { get; }

        /// <summary>Compresses <paramref name="input"/> (from its position) into <paramref name="output"/>.</summary>
        void Compress(Stream input, Stream output);

        /// <summary>Decompresses <paramref name="input"/> (from its position) into <paramref name="output"/>.</summary>
        void Decompress(Stream input, Stream output);
    }
}
