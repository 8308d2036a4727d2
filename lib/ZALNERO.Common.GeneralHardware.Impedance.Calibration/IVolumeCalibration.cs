using System.Timers;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The volume calibration of an instrument.
    /// </summary>
    public interface IVolumeCalibration : IMeasurement
    {
        int Frequency { get; set; }
    }
}
