using System;
namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The pressure calibration of an instrument.
    /// </summary>
    public interface IPressureCalibration : IMeasurement
    {

        /// <summary>Gets or sets the pressure (daPa) the sensor is calibrated at.</summary>
        int CalibrationPressure { get; set; }

        /// <summary>Gets or sets the sensor being calibrated.</summary>
        SensorType SensorType { get; set; }

        /// <summary>Occurs with the pressure a sensor reads.</summary>
        event Action<SensorType, double> PressureCalibrationResult;
    }
}
