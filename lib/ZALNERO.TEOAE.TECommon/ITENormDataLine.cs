namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The TE response (dB SPL) a group of normal ears shows at one centre frequency: its mean,
    /// standard deviation and percentiles.
    /// </summary>
    public interface ITENormDataLine
    {
        NormCategory Category { get; }

        /// <summary>
        /// The centre frequency (Hz) of the line.
        /// </summary>
        int CF { get; }

        /// <summary>
        /// The value of a percentile limit; NaN for none.
        /// </summary>
        double GetLimit(NormDataSettings limit);

        /// <summary>
        /// The line as the columns of the norm data list: frequency, mean, deviation, P50, P1,
        /// P5, P10, P99, P95 and P90.
        /// </summary>
        string[] ToStringArray();
    }
}
