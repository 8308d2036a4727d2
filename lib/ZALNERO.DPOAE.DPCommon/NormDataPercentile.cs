namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// A percentile of the norm data drawn on the DP-gram; the number is the percentile (the tags of
    /// the percentile menus), Off draws none.
    /// </summary>
    public enum NormDataPercentile
    {
        Off = 0,
        P1 = 1,
        P5 = 5,
        P10 = 10,
        P90 = 90,
        P95 = 95,
        P99 = 99,
    }
}
