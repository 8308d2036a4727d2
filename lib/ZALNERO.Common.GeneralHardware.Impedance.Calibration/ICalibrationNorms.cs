namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The calibration norms of an instrument.
    /// </summary>
    public interface ICalibrationNorms
    {
        double GetProbeMicrophoneGainNormMax(int frequency);

        double GetProbeMicrophoneGainNormMin(int frequency);

        double GetProbeSpeakerCalibrationNormMax(int frequency);

        double GetProbeSpeakerCalibrationNormMin(int frequency);
    }
}
