namespace ZALNERO.Common.License
{
    /// <summary>
    /// The vision-screening features a licence is asked for (cast to <see cref="Enumerators.Types"/>).
    /// The value names no Titan licence type, so a Titan instrument answers unlicensed.
    /// </summary>
    public enum VisioscreenFeatures
    {
        /// <summary>The research suite.</summary>
        ResearchSuite = 1001
    }
}
