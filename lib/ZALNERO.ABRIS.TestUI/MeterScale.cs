namespace ZALNERO.ABRIS.TestUI
{
    /// <summary>
    /// How a <see cref="VuMeter"/> maps its level onto the dial.
    /// </summary>
    public enum MeterScale
    {
        /// <summary>The needle turns in proportion to the level.</summary>
        Analog
    }
}
