using System;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// The response of an ear in one frequency band of a test: the TE level and the noise level
    /// (dB SPL) the instrument measured in the band.
    /// </summary>
    public class TEBandResult
    {
        /// <summary>
        /// The band's place in the test's bands, from 0.
        /// </summary>
        public int Index { get; set; }

        public int StartFrequency { get; set; }

        public int EndFrequency { get; set; }

        public double Signal { get; set; }

        public double Noise { get; set; }

        /// <summary>
        /// The signal to noise ratio as shown: the difference of the levels each rounded to 0.1 dB,
        /// itself rounded to 0.1 dB (10.04 and 3.06 give 6.9). NaN when a level is missing.
        /// </summary>
        public double SNR
        {
            get { return Math.Round(Math.Round(Signal, 1) - Math.Round(Noise, 1), 1); }
        }

        public TEBandResult Copy
        {
            get { return (TEBandResult)MemberwiseClone(); }
        }
    }
}
