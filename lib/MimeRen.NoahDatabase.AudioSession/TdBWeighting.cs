namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// The dB weighting of an audio record's levels.
    /// </summary>
    public enum TdBWeighting : short
    {
    }
}
