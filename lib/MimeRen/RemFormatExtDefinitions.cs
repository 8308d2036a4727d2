namespace MimeRen
{
    /// <summary>
    /// Format extensions of the real-ear actions older real-ear modules wrote (where their private
    /// document is kept).
    /// </summary>
    internal enum RemFormatExtDefinitions : short
    {
        FormatExt1 = 1,
        FormatExt5 = 5,
        FormatExt6 = 6,
    }
}
