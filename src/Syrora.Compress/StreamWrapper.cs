using System.IO;
using System.Runtime.InteropServices;

namespace Syrora.Compress
{
    /// <summary>
    ///     Wrapper to make stream compatible with use in other unmanaged languages
    /// </summary>
    internal class StreamWrapper
    {
        private readonly Stream stream;

        /// <summary>
        ///     Constructor for the stream wrapper, all access on delegate methods is done
        ///     to the provided stream object
        /// </summary>
        /// <param name="stream">Stream to work on</param>
        public StreamWrapper(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        ///     Method to use as getData delegate in compressor not returing data but taking a ref and
        ///     requested size, returning the read size.
        ///     If size is zero data will be left out
        /// </summary>
        /// <param name="data">IntPtr to where to put data</param>
        /// <param name="size">By ref size bytes wanted</param>
        public void OnGetData(System.IntPtr data, ref int size)
        {
            var buffer = new byte[size];
            // Read may return fewer bytes than requested. size is set to the real count, and 0
            // signals end of input.
            size = stream.Read(buffer, 0, size);
            // Only the bytes actually read are copied to native memory.
            Marshal.Copy(buffer, 0, data, size);
        }

        /// <summary>
        ///     Method to use as setData delegate in compressor taking a size bytes
        ///     from data-buffer and writes it to stream
        /// </summary>
        /// <param name="data">IntPtr from where to get data to write</param>
        /// <param name="size">Number of bytes to write to stream</param>
        public void OnSetData(System.IntPtr data, int size)
        {
            // Stream.Write needs a managed array, so native bytes are copied here first, one
            // allocation per call.
            var buffer = new byte[size];
                //Have to create a local managed buffer, so managed writing mechanisms can be used
            Marshal.Copy(data, buffer, 0, size);
            stream.Write(buffer, 0, size);
        }
    }
}
