namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// How the TE response is shown: the test setting chooses the basic (combined) or advanced
    /// view; the screen shows the original band bars, the bars of the advanced band view or the
    /// FFT spectrum.
    /// </summary>
    public enum EchoViewType
    {
        Combine = OriginalBar,
        OriginalBar = 0,
        BASIC = OriginalBar,
        AdvancedBandView = 1,
        Advanced = AdvancedBandView,
        ADVANCED = AdvancedBandView,
        FFTView = 2
    }
}
