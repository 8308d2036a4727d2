namespace ZALNERO.Common.License
{
    /// <summary>
    /// The otoscopy modules a licence is asked for (cast to <see cref="Enumerators.GeneralTypes"/>).
    /// Otoscopy has no Titan licence of its own: its value names no general type, so a Titan
    /// instrument answers unlicensed.
    /// </summary>
    public enum OtoGeneralType
    {
        /// <summary>Video otoscopy.</summary>
        Otoscopy = 1000
    }
}
