namespace SoltaRia.Data.Himsa
{
    /// <summary>
    /// Values Noah's binary session records share.
    /// </summary>
    internal static class NoahDefinitions
    {
        /// <summary>
        /// The stored value for "no value" in a 16-bit field.
        /// </summary>
        public const int UndefInt = -32767;
    }
}
