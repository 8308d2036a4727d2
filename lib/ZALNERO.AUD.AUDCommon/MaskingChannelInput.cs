namespace ZALNERO.AUD.AUDCommon
{
    /// <summary>
    /// The signal of the test channel the masking helper reckons with.
    /// </summary>
    public enum MaskingChannelInput
    {
        Tone,
        WarbleTone,
        NB,
    }
}
