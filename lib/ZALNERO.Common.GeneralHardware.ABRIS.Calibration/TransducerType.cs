namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The transducers of ABRIS tests.
    /// </summary>
    public enum TransducerType
    {
        /// <summary>Cir55.</summary>
        Cir55,

        /// <summary>DD45.</summary>
        DD45,

        /// <summary>Ear Cup Sanibel8.</summary>
        EarCupSanibel8,

        /// <summary>Etymotics3 A.</summary>
        Etymotics3A,

        /// <summary>IP30.</summary>
        IP30,

        /// <summary>Iow Probe.</summary>
        IowProbe,

        /// <summary>Iowa Probe.</summary>
        IowaProbe,

        /// <summary>Shure3 B.</summary>
        Shure3B,

        /// <summary>Shure3 BEar Cups Sanibel8.</summary>
        Shure3BEarCupsSanibel8,

        /// <summary>TDH39.</summary>
        TDH39,

        /// <summary>Undefined.</summary>
        Undefined,

        /// <summary>Unknown.</summary>
        Unknown
    }
}
