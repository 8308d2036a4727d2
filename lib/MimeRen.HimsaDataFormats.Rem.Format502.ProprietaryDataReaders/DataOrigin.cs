namespace MimeRen.HimsaDataFormats.Rem.Format502.ProprietaryDataReaders
{
    /// <summary>
    /// Where a calculated real-ear curve comes from.
    /// </summary>
    internal enum DataOrigin
    {
        TargetData,
    }
}
