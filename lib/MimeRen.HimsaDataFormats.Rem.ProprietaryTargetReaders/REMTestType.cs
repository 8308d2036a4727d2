namespace MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders
{
    /// <summary>
    /// The real-ear tests, named as the real-ear module's documents name them (a test settings element,
    /// a curve's TestType).
    /// </summary>
    internal enum REMTestType
    {
        Undef,
        REUR,
        REOR,
        REAR,
        REAG,
        REIG,
        RECD,
        SpeechMap,
    }
}
