using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The transducer calibration of an instrument.
    /// </summary>
    public interface ITransducerCalibration : IMeasurement
    {
        OutputTransducer Output { get; set; }

        SignalType Signal { get; set; }

        int Frequency { get; set; }

        double CalibrationLevel { get; set; }

        double CalibrationValue { get; set; }

        void CalculateGain();

        double Gain { get; }

        event MichrophoneResultDelegate ProbeMichrophoneResult;

        event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;

        /// <summary>Gets the lowest calibration value allowed.</summary>
        double MinCalibrationValue { get; }

        /// <summary>Gets the highest calibration value allowed.</summary>
        double MaxCalibrationValue { get; }
    }
}
