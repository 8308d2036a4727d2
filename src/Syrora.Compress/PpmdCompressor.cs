using System.IO;
using System.Runtime.InteropServices;

namespace Syrora.Compress
{
    /// <summary>
    /// Runs PPMd in a native library. Data is pulled from and pushed to the managed streams through
    /// callbacks during each call.
    /// </summary>
    internal class PpmdCompressor : ICompressor
    {
        #region Helper methods

        /// <summary>
        ///     Importing dll from Syrora.Compress.Ppmd using windows interop
        /// </summary>
        /// <param name="getDataDelegate">Method called to get data</param>
        /// <param name="setDataDelegate">Method called to write data</param>
        /// <param name="maxOrder">Maximum order to accept from get</param>
        /// <param name="method">Method for PPMD algoritm</param>
        [DllImport("CompressPpmd.dll")]
        private static extern void EncodeData(GetDataDelegate getDataDelegate, SetDataDelegate setDataDelegate,
            int maxOrder, MrMethod method);

        /// <summary>
        ///     Importing dll from Syrora.Compress.Ppmd using windows interop
        /// </summary>
        /// <param name="getDataDelegate">Method called to get data</param>
        /// <param name="setDataDelegate">Method called to write data</param>
        /// <param name="maxOrder">Maximum order to accept from get</param>
        /// <param name="method">Method for PPMD algoritm</param>
        [DllImport("CompressPpmd.dll")]
        private static extern void DecodeData(GetDataDelegate getDataDelegate, SetDataDelegate setDataDelegate,
            int maxOrder, MrMethod method);

        #endregion

        #region Implementation of ICompressor

        /// <summary>
        ///     Compress the data from input stream to output stream
        ///     Using PPMD algoritm,only one parameter is set, the stream of data
        /// </summary>
        /// <param name="input">Stream containing uncompressed data</param>
        /// <param name="output">Stream to write compressed data to</param>
        public void Compress(Stream input, Stream output)
        {
            // Unreadable input or unwritable output returns silently with nothing written.
            // CompressWithHeader then writes a header with an empty payload.
            if (!input.CanRead)
                return;

            if (!output.CanWrite)
                return;

            // The wrapper delegates are used by native code only for the duration of the call.
            var inputStreamer = new StreamWrapper(input);
            var outputStreamer = new StreamWrapper(output);

            // Decompress passes the same order (16) and method. Both sides must match or the data
            // will not decode.
            EncodeData(inputStreamer.OnGetData, outputStreamer.OnSetData, 16, MrMethod.Restart);
        }

        /// <summary>
        ///     Decompress the data from input stream to output stream
        ///     uisng PPMD algoritm
        /// </summary>
        /// <param name="input">Stream containing compressed data</param>
        /// <param name="output">Stream to write decompressed data to</param>
        public void Decompress(Stream input, Stream output)
        {
            if (!input.CanRead)
                return;

            if (!output.CanWrite)
                return;

            var inputStreamer = new StreamWrapper(input);
            var outputStreamer = new StreamWrapper(output);

            DecodeData(inputStreamer.OnGetData, outputStreamer.OnSetData, 16, MrMethod.Restart);
        }

        /// <summary>
        ///     Returns the compression method used
        /// </summary>
        public CompressionMethod CompressionMethod => CompressionMethod.Ppmd;

        #endregion

        #region Nested types

        /// <summary>
        /// These signatures must match the native callback types. The size passed by ref tells the
        /// native side how many bytes were actually supplied.
        /// </summary>
        private delegate void GetDataDelegate(System.IntPtr data, ref int size);

        private delegate void SetDataDelegate(System.IntPtr data, int size);

        /// <summary>
        /// Passed to native code as an int, so the numbers must match the native method values.
        /// </summary>
        private enum MrMethod
        {
            Restart = 0,
            CutOff = 1,
            Freeze = 2,
        } ;

        #endregion
    }
}
