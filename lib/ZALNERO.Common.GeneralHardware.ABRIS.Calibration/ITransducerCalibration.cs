namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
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

        /// <summary>Gets the lowest calibration value allowed.</summary>
        double MinCalibrationValue { get; }

        /// <summary>Gets the highest calibration value allowed.</summary>
        double MaxCalibrationValue { get; }
    }
}
