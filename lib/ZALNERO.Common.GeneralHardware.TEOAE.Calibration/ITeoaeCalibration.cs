/*
 * Declares the TEOAE probe calibration on top of IMeasurement. It takes a signal and a calibration
 * value and offers CalculateGain with a read-only Gain. Two events report the microphone result
 * and an out-of-range gain.
 */
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.GeneralHardware.TEOAE.Calibration
{
    /// <summary>
    /// The teoae calibration of an instrument.
    /// </summary>
    public interface ITeoaeCalibration : IMeasurement
    {
        SignalType Signal { get; set; }

        double CalibrationValue { get; set; }

        double CalibrationLevel { get; }

        void CalculateGain();

        event MichrophoneResultDelegate ProbeMichrophoneResult;

        event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;

        double Gain { get; }
    }
}
