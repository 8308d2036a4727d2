namespace ZALNERO.Common.License
{
    /// <summary>
    /// The vision-screening modules a licence is asked for (cast to <see cref="Enumerators.Types"/>).
    /// The value names no Titan licence type, so a Titan instrument answers unlicensed.
    /// </summary>
    public enum VisioscreenType
    {
        /// <summary>The vision screener.</summary>
        Visioscreen = 1000
    }
}
