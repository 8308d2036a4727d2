namespace ZALNERO.AUD.AUDCommon
{
    /// <summary>
    /// The ear of the test channel.
    /// </summary>
    public enum MaskingChannelEar
    {
        Left,
        Right,
    }
}
