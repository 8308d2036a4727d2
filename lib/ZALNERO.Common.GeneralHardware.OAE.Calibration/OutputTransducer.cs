namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The outputs of DPOAE tests.
    /// </summary>
    public enum OutputTransducer
    {
        /// <summary>Probe Ipsi.</summary>
        ProbeIpsi,

        /// <summary>Probe Ipsi Magnitude.</summary>
        ProbeIpsiMagnitude,

        /// <summary>Unknown.</summary>
        Unknown
    }
}
