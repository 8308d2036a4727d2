using System;
using System.Numerics;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The wide band calibration of an instrument.
    /// </summary>
    public interface IWideBandCalibration : IMeasurement
    {
        event Action<string> NewMeasurement;

        bool LongTube { set; }

        /// <summary>Gets whether the calibration has finished.</summary>
        bool CalibrationDone { get; }

        /// <summary>Gets the final chi of the fit.</summary>
        double FinalChi { get; }

        /// <summary>Gets the final RMS error of the fit.</summary>
        double FinalErrorRMS { get; }
    }
}
