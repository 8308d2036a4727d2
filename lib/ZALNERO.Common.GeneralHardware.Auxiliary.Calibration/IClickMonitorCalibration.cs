/*
 * Describes a click monitor calibration run as a measurement: a chosen signal and calibration
 * value, a gain computed on request, and probe microphone results and out-of-range gains reported
 * by event.
 */
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.GeneralHardware.Auxiliary.Calibration
{
    /// <summary>
    /// The click monitor calibration of an instrument.
    /// </summary>
    public interface IClickMonitorCalibration : IMeasurement
    {
        SignalType Signal { get; set; }

        double CalibrationValue { get; set; }

        double CalibrationLevel { get; }

        void CalculateGain();

        double Gain { get; }

        event MichrophoneResultDelegate ProbeMichrophoneResult;

        event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;
    }
}
