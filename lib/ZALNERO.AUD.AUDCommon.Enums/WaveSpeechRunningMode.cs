namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// How a recorded speech list is run. Stored by name.
    /// </summary>
    public enum WaveSpeechRunningMode
    {
        Manual,
    }
}
