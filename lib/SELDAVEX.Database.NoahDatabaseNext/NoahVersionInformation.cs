using System;
using System.Globalization;
using Microsoft.Win32;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The version of the installed Noah, as its installation records it in the registry
    /// (HKLM\SOFTWARE\HIMSA\Noah, value Version, as "4.12").
    /// </summary>
    public class NoahVersionInformation : INoahVersionInformation
    {
        /// <summary>
        /// Registry key Noah's installation writes its version under.
        /// </summary>
        public const string RegistryKey = @"SOFTWARE\HIMSA\Noah";

        public NoahVersionInformation()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey))
            {
                string text = key?.GetValue("Version") as string;
                if (Version.TryParse(text, out Version version))
                {
                    Simple = version.Major * 100 + Math.Max(version.Minor, 0);
                }
            }
        }

        public bool IsNoahEngine3
        {
            get { return Simple >= 300 && Simple < 400; }
        }

        public int Simple { get; }

        public override string ToString()
        {
            return (Simple / 100.0).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
