namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// What a wideband view shows.
    /// </summary>
    public enum WbtViewingOption
    {
        /// <summary>Absorbance.</summary>
        Absorbance,

        /// <summary>Pressure.</summary>
        Pressure
    }
}
