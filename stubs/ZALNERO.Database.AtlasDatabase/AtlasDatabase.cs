// Stand-in for the Atlas database host (a clinic's central SQL server database), which cannot be had here: a local database per application, kept in the user's application data folder.
using System;
using System.IO;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;

namespace ZALNERO.Database.AtlasDatabase
{
    /// <summary>
    /// The Atlas database of one application, opened once by Create and reached through Instance.
    /// </summary>
    public class AtlasDatabase : SAInterface
    {
        private AtlasDatabase(string path)
            : base(path)
        {
        }

        /// <summary>The database opened by the last Create; null before.</summary>
        public static AtlasDatabase Instance { get; private set; }

        public override DatabaseType DatabaseType => DatabaseType.Atlas;

        /// <summary>Opens the application's database and makes it the Instance.</summary>
        public static void Create(string applicationGuid)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AtlasDatabase", Guid.Parse(applicationGuid).ToString("D"));
            Instance = new AtlasDatabase(folder);
        }
    }
}
