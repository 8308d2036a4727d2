namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// A point of a DP-gram test: the F2 frequency and what the point must reach.
    /// </summary>
    public class DPGramPoint
    {
        /// <summary>Gets or sets the F2 frequency (Hz).</summary>
        public int F2 { get; set; }

        /// <summary>Gets or sets the id the point's results are reported under.</summary>
        public string FrequencyGuid { get; set; }

        /// <summary>Gets or sets whether the point must pass.</summary>
        public bool Mandatory { get; set; }

        /// <summary>Gets or sets the lowest DP level the point needs (dB SPL).</summary>
        public int MinimumLevel { get; set; }

        /// <summary>Gets or sets the residual noise the point must get below (dB SPL).</summary>
        public int ResidualNoise { get; set; }

        /// <summary>Gets or sets the signal to noise ratio the point needs (dB).</summary>
        public int SignalNoiseRelation { get; set; }

        /// <summary>Gets or sets the stability the point needs (%).</summary>
        public int Stability { get; set; }

        /// <summary>Gets or sets whether the point was added for this run only.</summary>
        public bool Temporary { get; set; }
    }
}
