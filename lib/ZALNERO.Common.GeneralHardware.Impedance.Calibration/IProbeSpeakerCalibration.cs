/*
 * Declares a probe speaker calibration at a set frequency and level, with events that give the
 * microphone gain, or an out-of-range error with its limit.
 */
namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The probe speaker calibration of an instrument.
    /// </summary>
    public interface IProbeSpeakerCalibration : IMeasurement
    {
        int Frequency { get; set; }

        double CalibrationLevel { get; set; }

        double CalibrationValue { get; set; }

        void CalculateGain();

        event ProbeMichrophoneResultDelegate ProbeMichrophoneResult;

        event ProbeMichrophoneGainOutOfRangeDelegate ProbeMichrophoneGainOutOfRange;
    }
}
