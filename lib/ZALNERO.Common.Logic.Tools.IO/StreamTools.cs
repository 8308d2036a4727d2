using System.IO;

namespace ZALNERO.Common.Logic.Tools.IO
{
    /// <summary>
    /// Copying of streams.
    /// </summary>
    public static class StreamTools
    {
        /// <summary>
        /// Copies the source from its current position to its end into the destination.
        /// </summary>
        public static void Copy(Stream source, Stream destination)
        {
            source.CopyTo(destination);
        }

        /// <summary>
        /// All bytes of the stream, from its start to its end (the position is left at the end).
        /// </summary>
        public static byte[] GetBuffer(Stream stream)
        {
            if (stream is MemoryStream memoryStream)
            {
                return memoryStream.ToArray();
            }

            if (stream.CanSeek)
            {
                stream.Position = 0;
            }

            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }
}
