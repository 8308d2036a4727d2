namespace Syrora.Compress
{
    /// <summary>
    /// The compression methods, by the number a compressed record's header stores.
    /// </summary>
    internal enum CompressionMethod
    {
        /// <summary>PPMD.</summary>
        Ppmd = 1,

        /// <summary>BZip2.</summary>
        Bzip2 = 2,

        /// <summary>Deflate.</summary>
        Deflate = 3
    }
}
