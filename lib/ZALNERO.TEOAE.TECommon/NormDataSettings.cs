namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The percentile of the norm data drawn as lower or upper limit, its number being the
    /// percentile; None (Off) draws no limit.
    /// </summary>
    public enum NormDataSettings
    {
        None = 0,
        Off = None,
        LowerPercentile1 = 1,
        Percent1 = LowerPercentile1,
        LowerPercentile5 = 5,
        Percent5 = LowerPercentile5,
        LowerPercentile10 = 10,
        Percent10 = LowerPercentile10,
        UpperPercentile90 = 90,
        Percent90 = UpperPercentile90,
        UpperPercentile95 = 95,
        Percent95 = UpperPercentile95,
        UpperPercentile99 = 99,
        Percent99 = UpperPercentile99
    }
}
