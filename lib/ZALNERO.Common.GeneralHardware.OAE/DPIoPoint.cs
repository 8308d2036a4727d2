namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// A point of a DP-I/O test: the L1 level and what the point must reach.
    /// </summary>
    public class DPIoPoint
    {
        /// <summary>Gets or sets the L1 level (dB SPL).</summary>
        public int L1 { get; set; }

        /// <summary>Gets or sets the id the point's results are reported under.</summary>
        public string LevelGuid { get; set; }

        /// <summary>Gets or sets whether the point must pass.</summary>
        public bool Mandatory { get; set; }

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
