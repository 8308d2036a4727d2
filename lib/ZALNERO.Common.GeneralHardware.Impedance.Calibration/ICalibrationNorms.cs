namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The limits a calibrated probe must keep (norms of the calibration).
    /// </summary>
    public interface ICalibrationNorms
    {
        /// <summary>Gets the highest probe microphone gain allowed at a frequency.</summary>
        double GetProbeMicrophoneGainNormMax(int frequency);

        /// <summary>Gets the lowest probe microphone gain allowed at a frequency.</summary>
        double GetProbeMicrophoneGainNormMin(int frequency);

        /// <summary>Gets the highest probe speaker calibration value allowed at a frequency.</summary>
        double GetProbeSpeakerCalibrationNormMax(int frequency);

        /// <summary>Gets the lowest probe speaker calibration value allowed at a frequency.</summary>
        double GetProbeSpeakerCalibrationNormMin(int frequency);
    }
}
