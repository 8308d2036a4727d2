namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// Start levels (dB) a channel is set to; a member's name is its level.
    /// </summary>
    public enum IntensityLevels
    {
        _30,
        _60,
    }
}
