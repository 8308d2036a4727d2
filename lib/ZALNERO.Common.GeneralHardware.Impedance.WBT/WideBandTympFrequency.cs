namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The frequencies wideband tympanometry is shown at.
    /// </summary>
    public enum WideBandTympFrequency
    {
        /// <summary>Hz226.</summary>
        Hz226
    }
}
