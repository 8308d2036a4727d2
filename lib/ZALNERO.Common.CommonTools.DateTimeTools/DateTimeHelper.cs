using System;

namespace ZALNERO.Common.CommonTools.DateTimeTools
{
    /// <summary>
    /// Helpers for dates and times.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// The time cut to whole seconds (milliseconds and ticks dropped), keeping its kind.
        /// </summary>
        public static DateTime Simplify(this DateTime dateTime)
        {
            return new DateTime(dateTime.Ticks - (dateTime.Ticks % TimeSpan.TicksPerSecond), dateTime.Kind);
        }
    }
}
