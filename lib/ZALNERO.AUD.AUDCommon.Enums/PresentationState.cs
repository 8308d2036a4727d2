namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// How a channel's signal is presented: off, free, manual, continuous, together with or
    /// against the other channel. Stored by name.
    /// </summary>
    public enum PresentationState
    {
        Off,
        Free,
        Sweeping,
        Measure,
        Continuous,
        Manual,
        Reverse,
        Simultanious,
        Alternate,
    }
}
