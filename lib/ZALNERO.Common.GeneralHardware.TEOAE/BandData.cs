namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The result of one frequency band of a TEOAE test.
    /// </summary>
    public class BandData
    {
        /// <summary>The band's number.</summary>
        public int band;

        /// <summary>The band's first frequency (Hz).</summary>
        public int start;

        /// <summary>The band's last frequency (Hz).</summary>
        public int end;

        /// <summary>The response level (dB SPL).</summary>
        public double signal;

        /// <summary>The noise level (dB SPL).</summary>
        public double noise;

        /// <summary>Whether the band passed.</summary>
        public bool pass;

        /// <summary>The summed confidence of the band (%).</summary>
        public short sumconfidence;
    }
}
