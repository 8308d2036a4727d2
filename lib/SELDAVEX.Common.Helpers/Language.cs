namespace SELDAVEX.Common.Helpers
{
    /// <summary>
    /// Language helpers; the impedance screen names it in a 'using static' and takes nothing from it.
    /// </summary>
    public static class Language
    {
    }
}
