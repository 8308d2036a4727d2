namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// How the response waveform is drawn: the A and B buffers, their difference (noise) or their
    /// mean (average).
    /// </summary>
    public enum ResponseViewType
    {
        Buffer,
        Noise,
        Average
    }
}
