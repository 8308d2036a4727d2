namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The units of an instrument that carry a serial number.
    /// </summary>
    public enum UnitType
    {
        /// <summary>Interchanger.</summary>
        Interchanger,

        /// <summary>Mainboard.</summary>
        Mainboard,

        /// <summary>Messager.</summary>
        Messager,

        /// <summary>Pre Amplifier Transducer.</summary>
        PreAmplifierTransducer,

        /// <summary>Probe.</summary>
        Probe,

        /// <summary>SC.</summary>
        SC,

        /// <summary>Shoulderbox.</summary>
        Shoulderbox,

        /// <summary>Titan.</summary>
        Titan
    }
}
