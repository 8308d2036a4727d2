namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The kinds of wideband reflex test.
    /// </summary>
    public enum ReflexType
    {

        /// <summary>Static.</summary>
        Static,

        /// <summary>Expansion.</summary>
        Expansion
    }
}
