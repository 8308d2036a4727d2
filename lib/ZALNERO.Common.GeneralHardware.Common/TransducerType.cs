namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// The transducers an instrument can drive.
    /// </summary>
    public enum TransducerType
    {
        /// <summary>CIR55.</summary>
        CIR55,

        /// <summary>CM01.</summary>
        CM01,

        /// <summary>CM10.</summary>
        CM10,
        /// <summary>DD45.</summary>
        DD45,

        /// <summary>Ear Cup.</summary>
        EarCup,

        /// <summary>Ear Cup Sanibel8.</summary>
        EarCupSanibel8,

        /// <summary>Ear Tone3 A.</summary>
        EarTone3A,

        /// <summary>Ear Tone3 AAbr.</summary>
        EarTone3AAbr,

        /// <summary>Ear Tone5 A.</summary>
        EarTone5A,

        /// <summary>HDA200.</summary>
        HDA200,

        /// <summary>HDA280.</summary>
        HDA280,

        /// <summary>IP30.</summary>
        IP30,

        /// <summary>IP30 Abr Type.</summary>
        IP30AbrType,

        /// <summary>IP30 Ear Cups Sanibel Type.</summary>
        IP30EarCupsSanibelType,

        /// <summary>Iow Probe.</summary>
        IowProbe,

        /// <summary>Iowa Probe.</summary>
        IowaProbe,

        /// <summary>None.</summary>
        None,

        /// <summary>Probe.</summary>
        Probe,

        /// <summary>Shure3 B.</summary>
        Shure3B,

        /// <summary>Shure3 BEar Cups Sanibel8.</summary>
        Shure3BEarCupsSanibel8,

        /// <summary>TDH39.</summary>
        TDH39,

        /// <summary>Unknown.</summary>
        Unknown,

        /// <summary>The same as <see cref="CIR55"/>.</summary>
        Cir55 = CIR55
    }
}
