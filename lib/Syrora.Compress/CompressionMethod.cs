namespace Syrora.Compress
{
    /// <summary>
    /// The compression methods; the number is stored in the header of compressed data (PPMd is 1).
    /// </summary>
    public enum CompressionMethod
    {
        Ppmd = 1,
        Deflate = 2,
        Bzip2 = 3,
    }
}
