namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The calibration of one signal and frequency, from the standards: the highest level in SPL, the highest calibration value and the level a calibration starts from.
    /// </summary>
    public class CalibrationInfo
    {
        /// <summary>
        /// Creates the calibration of a signal and frequency.
        /// </summary>
        public CalibrationInfo(SignalType signal, int frequency, double maxLevelSPL, double calibrationMax, double defaultCalibrationValue)
        {
            Signal = signal;
            Frequency = frequency;
            MaxLevelSPL = maxLevelSPL;
            CalibrationMax = calibrationMax;
            DefaultCalibrationValue = defaultCalibrationValue;
        }

        /// <summary>Gets the signal.</summary>
        public SignalType Signal { get; }

        /// <summary>Gets the frequency (Hz; 0 for broadband signals).</summary>
        public int Frequency { get; }

        /// <summary>Gets the highest level (dB SPL).</summary>
        public double MaxLevelSPL { get; }

        /// <summary>Gets the highest value a calibration may reach (dB SPL).</summary>
        public double CalibrationMax { get; }

        /// <summary>Gets the level a calibration starts from (dB SPL).</summary>
        public double DefaultCalibrationValue { get; }
    }
}
