namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// Noah module ids (manufacturer id in the upper 16 bits) of the programs whose actions the
    /// suite's session generators read as their own.
    /// </summary>
    public enum HimsaModuleIdentification
    {
        /// <summary>
        /// The Titan suite, registered with Noah as 0x00160018.
        /// </summary>
        IA_TITAN_SUITE = 0x00160018,
    }
}
