namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// The kind of speech threshold of an audio record.
    /// </summary>
    public enum TSpeechThresholdType : short
    {
    }
}
