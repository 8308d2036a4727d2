/*
 * Helpers for numeric values: a string that does not parse as Int16 yields -32767, and a double
 * counts as invalid when it equals NoahDefinitions.UndefInt, 32700 or double.MinValue.
 */
using System;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    static class Extensions
    {
        public static Int16 ToInt16(this string value)
        {
            if (!Int16.TryParse(value, out Int16 result))
            {
                return (-32767);
            }
            return (result);
        }

        public static bool IsInvalid(this double value)
        {
            return (value == NoahDefinitions.UndefInt || value == 32700 || value == double.MinValue);
        }
    }
}
