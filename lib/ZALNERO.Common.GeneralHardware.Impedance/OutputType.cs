namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The side the reflex stimulus is given on.
    /// </summary>
    public enum OutputType
    {
        /// <summary>Contra.</summary>
        Contra,

        /// <summary>Ipsi.</summary>
        Ipsi
    }
}
