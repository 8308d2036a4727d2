namespace ZALNERO.Common.GeneralHardware.Auxiliary.Calibration
{
    /// <summary>
    /// The limits a calibrated probe must keep (norms of the calibration).
    /// </summary>
    public interface ICalibrationNorms
    {
        /// <summary>Gets the lowest microphone gain allowed.</summary>
        double GetProbeMicrophoneGainNormMin();

        /// <summary>Gets the highest microphone gain allowed.</summary>
        double GetProbeMicrophoneGainNormMax();
    }
}
