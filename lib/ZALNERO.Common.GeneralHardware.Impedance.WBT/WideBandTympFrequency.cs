namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The frequencies wideband tympanometry is shown at.
    /// </summary>
    public enum WideBandTympFrequency
    {
        /// <summary>Hz226.</summary>
        Hz226,

        /// <summary>Hz678.</summary>
        Hz678,

        /// <summary>Hz800.</summary>
        Hz800,

        /// <summary>Hz1k.</summary>
        Hz1k,

        /// <summary>Hz2k.</summary>
        Hz2k
    }
}
