namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The audiometer's two channels.
    /// </summary>
    public enum Channel
    {
        Left,
        Right,
    }
}
