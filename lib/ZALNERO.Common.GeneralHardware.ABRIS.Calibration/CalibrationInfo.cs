namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The calibration of one signal and frequency, from the standards: the reference equivalent threshold (HL to SPL), the highest level in HL and the level a calibration starts from.
    /// </summary>
    public class CalibrationInfo
    {
        /// <summary>
        /// Creates the calibration of a signal and frequency.
        /// </summary>
        public CalibrationInfo(SignalType signal, int frequency, double hlToSpl, double maxLevelHL, double defaultCalibrationValue)
        {
            Signal = signal;
            Frequency = frequency;
            HlSplConversion = hlToSpl;
            MaxLevelHL = maxLevelHL;
            DefaultCalibrationValue = defaultCalibrationValue;
        }

        /// <summary>Gets the signal.</summary>
        public SignalType Signal { get; }

        /// <summary>Gets the frequency (Hz; 0 for broadband signals).</summary>
        public int Frequency { get; }

        /// <summary>Gets the conversion from HL to SPL (dB).</summary>
        public double HlSplConversion { get; }

        /// <summary>Gets the highest level (dB HL).</summary>
        public double MaxLevelHL { get; }

        /// <summary>Gets the highest level (dB SPL): the highest HL level plus the conversion.</summary>
        public double MaxLevelSPL => MaxLevelHL + HlSplConversion;

        /// <summary>Gets the level a calibration starts from (dB SPL).</summary>
        public double DefaultCalibrationValue { get; }
    }
}
