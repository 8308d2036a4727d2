namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// The auxiliary parameter (speech material) of an audio record.
    /// </summary>
    public enum TAUXParm : short
    {
    }
}
