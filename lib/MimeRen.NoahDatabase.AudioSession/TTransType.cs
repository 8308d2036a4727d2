namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// The transducer of an audio record.
    /// </summary>
    public enum TTransType : short
    {
        TransDEarphone,
        TransDBone,
        TransDLoudspkr,
        TransDSucOnFix,
        TransDUserDef,
    }
}
