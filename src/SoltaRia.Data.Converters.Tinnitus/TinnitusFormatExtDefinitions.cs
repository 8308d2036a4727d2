namespace SoltaRia.Data.Converters.Tinnitus
{
    /// <summary>
    /// Tinnitus
    /// Covers TinnitusMaskingSoundbyChannel (Family=13 - Subtype=1) 
    /// 
    /// enum values use to translate the  Tinnitus:
    /// defined in the XML spec via the attributes "REMSubtype"
    /// </summary>
    internal enum TinnitusFormatExtDefinitions : short
    {
        /// <summary>
        /// Backed by short, so values must stay within the 16-bit signed range.
        /// </summary>
        FormatExt0 = 0,
    }
}
