using System.IO;

namespace Syrora.Compress
{
    /// <summary>
    /// Compresses a stream into another and back, by one method.
    /// </summary>
    public interface ICompressor
    {
        /// <summary>
        /// Reads the input from its current position to its end and writes the compressed bytes to the output.
        /// </summary>
        void Compress(Stream input, Stream output);

        /// <summary>
        /// Reads compressed bytes from the input's current position and writes the original bytes to the output.
        /// </summary>
        void Decompress(Stream input, Stream output);

        CompressionMethod CompressionMethod { get; }
    }
}
