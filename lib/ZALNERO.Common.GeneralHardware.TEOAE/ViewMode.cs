namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// How TEOAE data is shown.
    /// </summary>
    public enum ViewMode
    {
        /// <summary>Freq Dot View.</summary>
        FreqDotView,

        /// <summary>Time Along Freq Bars View.</summary>
        TimeAlongFreqBarsView
    }
}
