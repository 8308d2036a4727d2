namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The settings a TEOAE test ran with, as the instrument stores them.
    /// </summary>
    public class SettingData
    {
        /// <summary>The output.</summary>
        public short output;

        /// <summary>The stimulus type.</summary>
        public short stimuliType;

        /// <summary>The longest test time (s).</summary>
        public short maxTestTime;

        /// <summary>The click level of channel 1.</summary>
        public short clickLevelCH1;

        /// <summary>The click level of channel 2.</summary>
        public short clickLevelCH2;

        /// <summary>The masking signal.</summary>
        public short maskingSignal;

        /// <summary>The RMS noise limit.</summary>
        public short rMSNoiseLimit;

        /// <summary>The wave reproducibility limit (%).</summary>
        public short waveReproLimit;

        /// <summary>The start of the recording window (ms).</summary>
        public double recWinStart;

        /// <summary>The end of the recording window (ms).</summary>
        public double recWinEnd;

        /// <summary>The start of the reproducibility window (ms).</summary>
        public double reproWinStart;

        /// <summary>The end of the reproducibility window (ms).</summary>
        public double reproWinEnd;

        /// <summary>The high-pass cut-off frequency (Hz).</summary>
        public short hPFCutOffFreq;

        /// <summary>The bands needed to pass.</summary>
        public short requiredPassBands;

        /// <summary>The lowest total response to pass (dB).</summary>
        public short minimumTotalTEOAE;

        /// <summary>The stimulus stability needed (%).</summary>
        public short stabilityPCT;

        /// <summary>The F(sp) limit.</summary>
        public short fMP;

        /// <summary>The pressure the test aims at (daPa).</summary>
        public short targetPressure;

        /// <summary>The pressure the test ran at (daPa).</summary>
        public short testPressure;

        /// <summary>The pressure tolerance (daPa).</summary>
        public short pressureTargetTolerance;
    }
}
