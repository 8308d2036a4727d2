namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// How an audio record's signal is presented.
    /// </summary>
    public enum TPresentType : short
    {
        Present_Continuous,
        Present_Pulsed,
        Present_Interrupted,
        Present_Intermittent,
        Present_Burst,
        Present_Delayed,
        Present_Modulated_am,
        Present_Modulated_fm,
        Present_Reverberant,
    }
}
