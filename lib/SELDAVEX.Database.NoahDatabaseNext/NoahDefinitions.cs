namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// Values Noah's binary session records share.
    /// </summary>
    public static class NoahDefinitions
    {
        /// <summary>
        /// The stored value for "no value" in a 16-bit field.
        /// </summary>
        public const int UndefInt = -32767;
    }
}
