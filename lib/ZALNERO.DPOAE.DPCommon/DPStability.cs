namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The noise stability a DP-gram point must reach before it may stop: the noise floor steady
    /// within 2 dB or 4 dB, or no stability criterion.
    /// </summary>
    public enum DPStability
    {
        Off = 0,
        MM2dB = 2,
        MM4dB = 4,
    }
}
