namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// A norm data percentile drawn on the DP-gram changed.
    /// </summary>
    public delegate void PercentileHandler(object sender, NormDataPercentile percentile);
}
