namespace MimeRen.HimsaDataFormats.Rem.Format502.ProprietaryDataReaders
{
    /// <summary>
    /// The real-ear tests, named as the real-ear documents name them.
    /// </summary>
    internal enum TestType
    {
        REUR,
        REOR,
        REAR,
        REIG,
        RECD,
        SpeechMap,
    }
}
