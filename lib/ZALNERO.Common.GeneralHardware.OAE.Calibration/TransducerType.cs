namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The transducers of DPOAE tests.
    /// </summary>
    public enum TransducerType
    {
        /// <summary>Iow Probe.</summary>
        IowProbe,

        /// <summary>Iowa Probe.</summary>
        IowaProbe,

        /// <summary>Unknown.</summary>
        Unknown
    }
}
