namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The kind of recorded speech stimulus. Stored by name.
    /// </summary>
    public enum WaveSpeechStimulusType
    {
        None,
    }
}
