/*
 * Turns Version values into display text and packs and unpacks the 16-bit date and time fields
 * used when a version's Build holds a date. GetVersion formats with a caller-supplied composite
 * format ({0} to {3} are Major, Minor, Build, Revision) and, when Build is above 2000, appends the
 * date read from Build and the time read from Revision.
 */
using System;
using ZALNERO.Common.FirmwareUpdate.Interfaces;

namespace ZALNERO.Common.FirmwareUpdate.Common
{
    public static class VersionFormatter
    {
        public static string GetVersion(Version version, string format)
        {
            // Null, or an all-zero version with two, three or four parts, counts as unknown.
            if (version == null || version == new Version(0, 0, 0, 0) || version == new Version(0, 0, 0) || version == new Version(0, 0))
                return "Version: Unknown";

            string versionString = ToString(version, format);
            if (version.Build <= 2000)
                return versionString;

            // D and T use the current culture's long date and long time patterns.
            return $"{versionString}    ({ReadRawDate(version.Build, version.Revision):D} {ReadRawDate(version.Build, version.Revision):T})";
        }

        internal static string GetFileVersionText(IFirmwareUpgrade upgrade)
        {
            if (upgrade == null)
                return "";

            return GetVersion(upgrade.FileFirmwareVersion, upgrade.VersionFormat);
        }

        internal static string ToString(Version version, string format)
        {
            if (version != null)
                return String.Format(format, version.Major, version.Minor, version.Build, version.Revision);

            return "Unknown";
        }

        internal static int GetDigitCount(Version version)
        {
            // Counts the components the Version defines, since unset ones read as -1; Version(1,
            // 2) gives 2.
            if (version.Major == -1)
                return 0;

            if (version.Minor == -1)
                return 1;

            if (version.Build == -1)
                return 2;

            if (version.Revision == -1)
                return 3;

            return 4;
        }

        internal static DateTime ReadDaysFrom2000(int days, int seconds)
        {
            DateTime startDate = new DateTime(2000, 1, 1, 0, 0, 0);

            return startDate.AddDays(days).AddSeconds(seconds);
        }

        /// <summary>
        /// Date bits: day in 0-4, month in 5-8, years after 1980 above that; time bits: seconds
        /// halved in 0-4, minutes in 5-10, hours above. Example: time 21447 =
        /// (10&lt;&lt;11)+(30&lt;&lt;5)+7 gives 10:30:14.
        /// </summary>
        internal static DateTime ReadRawDate(int date, int time)
        {
            int year = (date >> 9) + 1980;
            int month = (date >> 5) & 0xf;
            int day = date & 0x1f;

            int hh = time >> 11;
            int mm = (time >> 5) & 0x3f;
            int ss = (time & 0x1f)*2;

            try
            {
                return new DateTime(year, month, day, hh, mm, ss);
            }
            catch (Exception)
            {
                // Out-of-range fields, such as month 0, fall back to a fixed date instead of
                // throwing.
                return new DateTime(2000, 1, 1, 0, 0, 0);
            }
        }

        internal static UInt16 ToRawDate(DateTime dateTime)
        {
            return (UInt16)(0 + ((dateTime.Year-1980)<<9) + (dateTime.Month<<5) + dateTime.Day);
        }

        internal static UInt16 ToRawTime(DateTime dateTime)
        {
            // Seconds are halved, so odd seconds are lost: 15 is stored as 7 and read back as 14.
            return (UInt16)((0) + (dateTime.Hour<<11) + (dateTime.Minute<<5) + (dateTime.Second/2));
        }
    }
}
