namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The data of a running TEOAE test.
    /// </summary>
    public class RunningData
    {
        /// <summary>The test time (s).</summary>
        public double time;

        /// <summary>The stimulus level (dB SPL).</summary>
        public double stimLevel;

        /// <summary>The noise level (dB SPL).</summary>
        public short noiselevel;

        /// <summary>The accepted sweeps.</summary>
        public short accepted;

        /// <summary>The rejected sweeps.</summary>
        public short rejected;

        /// <summary>The share of good sweeps (%).</summary>
        public short okSweepPCT;

        /// <summary>The stimulus stability (%).</summary>
        public short stabilityPCT;

        /// <summary>The stability at the start.</summary>
        public double stabilityStart;

        /// <summary>The wave reproducibility (%).</summary>
        public short waverepro;

        /// <summary>The F(sp) value.</summary>
        public short fmp;

        /// <summary>The peak pressure (daPa).</summary>
        public short peakPressure;

        /// <summary>The mean of the A and B buffers (dB).</summary>
        public double ABMean;

        /// <summary>The difference of the A and B buffers (dB).</summary>
        public double ABDiff;

        /// <summary>The total response (dB SPL; NaN when there is none).</summary>
        public double totalOAEResponse;

        /// <summary>Whether the input overloads.</summary>
        public bool overload;
    }
}
