using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Delivers a volume test result: the ear canal volume (ml), the probe tone frequency and the
    /// probe state.
    /// </summary>
    public delegate void VolumeDataDelegate(double earVolume, double frequency, ProbeStatus probeStatus);
}
