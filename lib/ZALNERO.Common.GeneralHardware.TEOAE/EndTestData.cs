namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The result at the end of a TEOAE test.
    /// </summary>
    public struct EndTestData
    {
        /// <summary>The test time (s).</summary>
        public short time;

        /// <summary>The pressure in the ear canal (daPa).</summary>
        public short pressure;

        /// <summary>The pass state.</summary>
        public HardwarePassStatus passresult;

        /// <summary>The stimulus type.</summary>
        public short stimType;

        /// <summary>The mean stimulus level (dB SPL).</summary>
        public int stimAvgLevel;

        /// <summary>The stimulus stability (%).</summary>
        public short stimStability;

        /// <summary>The correlation of the stimulus spectra (%).</summary>
        public short stimFFTCorr;

        /// <summary>The accepted sweeps.</summary>
        public short acceptedSweeps;

        /// <summary>The rejected sweeps.</summary>
        public short rejectedSweeps;

        /// <summary>The wave reproducibility (%).</summary>
        public short reproducability;

        /// <summary>The F(sp) value.</summary>
        public short fmp;

        /// <summary>The mean of the A and B buffers (dB).</summary>
        public double ABMean;

        /// <summary>The difference of the A and B buffers (dB).</summary>
        public double ABDiff;

        /// <summary>The total response (dB SPL; NaN when there is none).</summary>
        public double totalOAEResponse;

        /// <summary>The scale of the dB values.</summary>
        public double dbScaleValue;

        /// <summary>Whether the test was started by force.</summary>
        public bool actualForcedStart;
    }
}
