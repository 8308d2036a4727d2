namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// The condition an audio record's hearing was measured in.
    /// </summary>
    public enum THICondition : short
    {
        Normal,
        TNoise,
        TUseNoise,
        TouchPulseMasking,
    }
}
