namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The polarity of TEOAE clicks.
    /// </summary>
    public enum StimulusPolarity
    {
    }
}
