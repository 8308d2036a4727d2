namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The bulk data of a TEOAE test: the A and B buffers, the spike log and the spectra.
    /// </summary>
    public struct BulkData
    {
        /// <summary>The data's format version.</summary>
        public short version;

        /// <summary>The data's id.</summary>
        public short iD;

        /// <summary>The low half of the data length.</summary>
        public short lsbLength;

        /// <summary>The high half of the data length.</summary>
        public short msbLength;

        /// <summary>The sampling rate (Hz).</summary>
        public short samplingRate;

        /// <summary>The number of samples in each of the A and B buffers.</summary>
        public short abBufSampCount;

        /// <summary>The sampling rate of the A and B buffers (Hz).</summary>
        public short abBufSampRate;

        /// <summary>The start of the A and B buffers after time 0 (samples).</summary>
        public short T0ABbufStart;

        /// <summary>The number of spike samples.</summary>
        public short spikeSampCount;

        /// <summary>The size of the signal and noise spectra.</summary>
        public short fFTsizeSignalNoise;

        /// <summary>The size of the spike spectrum.</summary>
        public short fFTsizeSpike;

        /// <summary>The A buffer (Pa).</summary>
        public double[] aBuffer;

        /// <summary>The B buffer (Pa).</summary>
        public double[] bBuffer;

        /// <summary>The times of the spikes (s).</summary>
        public double[] spikeTime;

        /// <summary>The moving spike spectrum (dB).</summary>
        public double[] movingSpike;

        /// <summary>The response spectrum (dB).</summary>
        public double[] oaeList;

        /// <summary>The noise spectrum (dB).</summary>
        public double[] noiseList;
    }
}
