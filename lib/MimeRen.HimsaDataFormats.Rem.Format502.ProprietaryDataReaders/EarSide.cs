namespace MimeRen.HimsaDataFormats.Rem.Format502.ProprietaryDataReaders
{
    /// <summary>
    /// The ear of a real-ear measurement.
    /// </summary>
    internal enum EarSide
    {
        Undefined = -1,
        Right = 0,
        Left = 1,
        Both = 2,
    }
}
