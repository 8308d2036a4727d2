namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The audiometer's inputs a signal is taken from. Stored by name.
    /// </summary>
    public enum InputChannel
    {
        Right,
        Mic1,
        Mic2,
        EarCD1,
        Ear1,
        Ear2,
        Mic_1,
        Mic_2,
    }
}
