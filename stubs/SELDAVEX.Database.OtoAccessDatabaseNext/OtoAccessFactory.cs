// Stand-in for the OtoAccess database service the suite connects to (OtoAccess "next"), which cannot be had here: a local database per application, kept in the user's application data folder.
using System;
using System.IO;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;

namespace SELDAVEX.Database.OtoAccessDatabaseNext
{
    /// <summary>
    /// Opens the OtoAccess database of an application once; the suite reaches it through Instance.
    /// </summary>
    public static class OtoAccessFactory
    {
        /// <summary>The database opened by the last Create; null before.</summary>
        public static IDatabase Instance { get; private set; }

        /// <summary>Opens the application's database and makes it the Instance.</summary>
        public static void Create(string applicationGuid)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OtoAccessNext", Guid.Parse(applicationGuid).ToString("D"));
            Instance = new OtoAccessNextDatabase(folder);
        }

        private class OtoAccessNextDatabase : SAInterface
        {
            public OtoAccessNextDatabase(string path)
                : base(path)
            {
            }

            public override DatabaseType DatabaseType => DatabaseType.OtoAccessNext;
        }
    }
}
