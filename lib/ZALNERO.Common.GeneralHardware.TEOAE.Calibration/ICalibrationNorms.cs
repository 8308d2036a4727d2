namespace ZALNERO.Common.GeneralHardware.TEOAE.Calibration
{
    /// <summary>
    /// The limits a calibrated probe must keep (norms of the calibration).
    /// </summary>
    public interface ICalibrationNorms
    {
        /// <summary>Gets the lowest probe microphone gain allowed for a stimulus.</summary>
        double GetProbeMicrophoneGainNormMin(SignalType signal);

        /// <summary>Gets the highest probe microphone gain allowed for a stimulus.</summary>
        double GetProbeMicrophoneGainNormMax(SignalType signal);
    }
}
