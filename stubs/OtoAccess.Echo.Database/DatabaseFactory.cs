// Stand-in for the OtoAccess Echo database host, which cannot be had here: a local database per application, kept in the user's application data folder.
using System;
using System.IO;
using OtoAccess.Database;
using SELDAVEX.Common.DatabaseInterface;

namespace OtoAccess.Echo.Database
{
    /// <summary>
    /// Opens the Echo OtoAccess database of an application.
    /// </summary>
    public static class DatabaseFactory
    {
        /// <summary>
        /// The application's database; isLicensed is asked before each write.
        /// </summary>
        public static IDatabase Create(Guid applicationGuid, Func<bool> isLicensed)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OtoAccess", applicationGuid.ToString("D"));
            return new OtoAccessDatabase(folder, isLicensed);
        }
    }
}
