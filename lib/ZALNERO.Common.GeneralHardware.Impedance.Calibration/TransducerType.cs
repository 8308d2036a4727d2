namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The transducers of impedance tests.
    /// </summary>
    public enum TransducerType
    {
        /// <summary>CIR55.</summary>
        CIR55,

        /// <summary>DD45.</summary>
        DD45,

        /// <summary>Ear Tone3 A.</summary>
        EarTone3A,

        /// <summary>Ear Tone5 A.</summary>
        EarTone5A,

        /// <summary>HDA200.</summary>
        HDA200,

        /// <summary>HDA280.</summary>
        HDA280,

        /// <summary>IP30.</summary>
        IP30,

        /// <summary>Iowa Probe.</summary>
        IowaProbe,

        /// <summary>None.</summary>
        None,

        /// <summary>Probe.</summary>
        Probe,

        /// <summary>TDH39.</summary>
        TDH39,

        /// <summary>Unknown.</summary>
        Unknown
    }
}
