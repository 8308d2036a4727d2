namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The instrument's modules, by the number that makes up the upper half of their measurement ids
    /// (e.g. a tympanometry is <see cref="Tymp"/> | 1 = 0x20001).
    /// </summary>
    public enum ModuleId
    {

        /// <summary>Impedance.</summary>
        Impedance = Tymp,

        /// <summary>DP-gram.</summary>
        DPGram = 0x30000,

        /// <summary>ABRIS.</summary>
        ABRIS = 0x50000,

        /// <summary>TEOAE.</summary>
        TeoaeStandardApplet = 0x80000,
        /// <summary>Tympanometry and reflexes.</summary>
        Tymp = 0x20000,

        /// <summary>No module.</summary>
        NullModule = 0
    }
}
