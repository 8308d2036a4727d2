/*
 * Holds fixed DPOAE hardware limits and per-frequency maximum levels. GetMaximal maps a frequency
 * onto the maximalFrequencies table. It returns the level of the highest table frequency that lies
 * strictly below the requested one, taken from the channel's array.
 */
using ZALNERO.Common.GeneralHardware.OAE;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    class DPSpecs : IDPSpecs
    {
        readonly int[] channel1Maximals = { 65, 80, 80, 80, 80, 80, 80, 80, 80, 75, 65, 65 };
        readonly int[] channel2Maximals = { 65, 80, 80, 80, 80, 80, 80, 80, 80, 75, 65, 65 };

        #region IDPSpecs Members

        readonly int[] maximalFrequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 10000 };

        /// <summary>
        /// The table is ascending, so the loop leaves the value of the last entry still below the
        /// frequency. For example, 1000 exceeds 125, 250, 500 and 750, which gives index 3 and 80.
        /// An input of 125 exceeds no entry and gives 0. 10000 stops at 6000, index 10, and gives
        /// 65. Any channel other than 1 reads the second array.
        /// </summary>
        public int GetMaximal(int frequency, int channel)
        {
            int maximal = 0;

            if (frequency < 125 || frequency > 10000)
            {
                return maximal;
            }

            for (int i = 0; i < this.maximalFrequencies.Length; i++)
            {
                if (frequency > this.maximalFrequencies[i])
                {
                    maximal = channel == 1 ? this.channel1Maximals[i] : this.channel2Maximals[i];
                }
            }

            return maximal;
        }

        /// <summary>
        /// Hands out the field array itself rather than a copy.
        /// </summary>
        public int[] GetMaximals(int channel)
        {
            return channel == 1 ? this.channel1Maximals : this.channel2Maximals;
        }

        public int SamplingFrequency { get; } = 22050;

        public int FFTlength { get; } = 4096;

        public int FFTlengthProbeCheck { get; } = 1024;

        public int MinFrequency { get; } = 500;

        public int MaxFrequency { get; } = 10000;

        public int MinLevel { get; } = 30;

        public int MaxLevel { get; } = 70;

        /// <summary>
        /// Close to SamplingFrequency / FFTlength (22050 / 4096 ≈ 5.3833 Hz per bin).
        /// </summary>
        public double BinWidth { get; } = 5.383299827575684;

        public int MaximumMeasurementPoints { get; } = 31;

        #endregion
    }
}
