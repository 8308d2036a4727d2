/*
 * Compares two DateTime values after passing each through Simplify, so they count as equal when
 * their simplified forms match.
 */
using System;
using ZALNERO.Common.CommonTools.DateTimeTools;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions
{
    public static class DateTimeExtensions
    {
        public static bool SimpleEquals(this DateTime dateTime, DateTime compareTo) { return dateTime.Simplify().Equals(compareTo.Simplify()); }
    }
}
