namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// The signal of an audio record.
    /// </summary>
    public enum TSignalType : short
    {
        STypePureSingle,
        STypeWarble,
        STypeNarrow,
        STypeNoise,
        STypeFilter,
        STypeNotched,
        STypeCubic,
        STypeSpeech,
        Xnoise,
        AUX,
    }
}
