namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The volume test of an instrument.
    /// </summary>
    public interface IVolumeTest : IMeasurement
    {
        int Frequency { get; set; }

        event VolumeDataDelegate EarVolumeMeasurement;
    }
}
