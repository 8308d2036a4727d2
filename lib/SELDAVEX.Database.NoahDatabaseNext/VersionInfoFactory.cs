namespace SELDAVEX.Database.NoahDatabaseNext
{
    public static class VersionInfoFactory
    {
        /// <summary>
        /// The version of the installed Noah, read now.
        /// </summary>
        public static INoahVersionInformation Create()
        {
            return new NoahVersionInformation();
        }
    }
}
