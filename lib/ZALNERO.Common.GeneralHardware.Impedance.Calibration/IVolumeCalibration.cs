using System.Timers;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The volume calibration of an instrument.
    /// </summary>
    public interface IVolumeCalibration : IMeasurement
    {
        int Frequency { get; set; }

        /// <summary>Gets or sets the calibration cavity in use.</summary>
        CavitySize CavitySize { get; set; }

        /// <summary>Occurs with the volume measured in the cavity.</summary>
        event VolumeCalibrationResultDelegate VolumeCalibrationResult;
    }
}
