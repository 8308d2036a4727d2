// Stand-in for the OtoAccess database host, which cannot be had here: a local database per application, kept in the user's application data folder.
using System;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;

namespace OtoAccess.Database
{
    /// <summary>
    /// The OtoAccess database of one application. Data is only written while the licence check
    /// it was given passes.
    /// </summary>
    public class OtoAccessDatabase : SAInterface
    {
        private readonly Func<bool> isLicensed;

        public OtoAccessDatabase(string path, Func<bool> isLicensed)
            : base(path)
        {
            this.isLicensed = isLicensed;
        }

        public override DatabaseType DatabaseType => DatabaseType.EchoOtoAccess;

        /// <summary>Refuses the write when no connected device holds the licence.</summary>
        protected override void CheckWriteAllowed()
        {
            if (isLicensed == null || !isLicensed())
            {
                throw new DatabasePermissionException("No licence to save in the OtoAccess database.");
            }
        }
    }
}
