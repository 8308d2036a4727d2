namespace ZALNERO.Titan.Common.TitanHardware.Common
{
    /// <summary>
    /// The transducers the instrument itself knows.
    /// </summary>
    internal enum TransducerType
    {
        /// <summary>No transducer the instrument knows.</summary>
        Undefined,

        /// <summary>The standard impedance probe.</summary>
        IowProbe,

        /// <summary>The Iowa probe.</summary>
        IowaProbe
    }
}
