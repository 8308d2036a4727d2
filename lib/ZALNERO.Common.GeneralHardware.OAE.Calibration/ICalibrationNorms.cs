namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The limits a calibrated probe must keep (norms of the calibration).
    /// </summary>
    public interface ICalibrationNorms
    {
        /// <summary>Gets the lowest probe microphone gain allowed at a frequency.</summary>
        double GetProbeMicrophoneGainNormMin(int frequency);

        /// <summary>Gets the highest probe microphone gain allowed at a frequency.</summary>
        double GetProbeMicrophoneGainNormMax(int frequency);
    }
}
