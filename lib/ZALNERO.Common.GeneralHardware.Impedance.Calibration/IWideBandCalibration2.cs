using System;
namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The wide band calibration2 of an instrument.
    /// </summary>
    public interface IWideBandCalibration2 : IMeasurement
    {

        void Continue();

        void Reset();

        /// <summary>Gets or sets the room temperature (°C) during the calibration.</summary>
        double Temperature { get; set; }

        /// <summary>Gets or sets the altitude (m) of the site.</summary>
        double Altitude { get; set; }

        /// <summary>Gets whether the calibration succeeded.</summary>
        bool IsSuccess { get; }

        /// <summary>Occurs with a status text during the calibration.</summary>
        event Action<string> OnUpdateStatus;
    }
}
