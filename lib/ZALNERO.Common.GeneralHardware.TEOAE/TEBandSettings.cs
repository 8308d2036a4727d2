namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The settings of one frequency band of a TEOAE test.
    /// </summary>
    public class TEBandSettings
    {
        /// <summary>The band's number.</summary>
        public int bandNumber;

        /// <summary>The band's first frequency (Hz).</summary>
        public int startFreq;

        /// <summary>The band's last frequency (Hz).</summary>
        public int stopFreq;

        /// <summary>The exact first frequency (Hz).</summary>
        public int exactStartFreq;

        /// <summary>The exact last frequency (Hz).</summary>
        public int exactStopFreq;

        /// <summary>The centre frequency (Hz).</summary>
        public int centerFreq;

        /// <summary>Whether the band must pass.</summary>
        public bool mandatory;

        /// <summary>The signal to noise ratio needed (dB).</summary>
        public double SNR;
    }
}
