namespace SoltaRia.Enums
{
    /// <summary>
    /// Noah module ids (manufacturer id in the upper 16 bits, the manufacturer's module number in the
    /// lower) of the programs whose actions the converters read as their own.
    /// </summary>
    public enum HimsaModuleIdentification
    {
        /// <summary>
        /// The Titan suite, registered with Noah as 0x00160018.
        /// </summary>
        IA_TITAN_SUITE = 0x00160018,
    }
}
