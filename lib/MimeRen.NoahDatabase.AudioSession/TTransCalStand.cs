namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// The calibration standard of an audio record's transducer.
    /// </summary>
    public enum TTransCalStand : short
    {
    }
}
