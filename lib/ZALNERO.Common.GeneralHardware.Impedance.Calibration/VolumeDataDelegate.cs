using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Delivers a volume test result.
    /// </summary>
    public delegate void VolumeDataDelegate(Ear ear, int frequency, ProbeStatus probeStatus);
}
