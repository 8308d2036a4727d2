namespace SoltaRia.Data.Converters.Rem
{
    /// <summary>
    /// Rem Any - Subtype 
    /// </summary>
    internal enum RemFormatExtDefinitions
    {
        /// <summary>
        /// Values are explicit because they are stored subtype codes; the gaps between 1, 5 and 6
        /// must stay.
        /// </summary>
        FormatExt1 = 1,
        FormatExt5 = 5,
        FormatExt6 = 6,
    }
}
