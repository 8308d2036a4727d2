using System;

namespace ZALNERO.Common.CommonTools.VersionTools
{
    /// <summary>
    /// Helpers for version numbers.
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// The build time an automatic version number stands for: the build part counts days since
        /// 1 January 2000, the revision part two-second steps since midnight.
        /// </summary>
        public static DateTime GetDatetimeFromVersion(Version version)
        {
            return new DateTime(2000, 1, 1).AddDays(Math.Max(version.Build, 0)).AddSeconds(2.0 * Math.Max(version.Revision, 0));
        }

        /// <summary>
        /// The version written with the format, whose places 0 to 3 take major, minor, build and revision.
        /// </summary>
        public static string FormatVersion(Version version, string format)
        {
            if (version == null)
            {
                return string.Empty;
            }

            return string.Format(format, version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }
    }
}
