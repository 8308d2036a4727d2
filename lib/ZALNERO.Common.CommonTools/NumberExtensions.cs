using System.Globalization;

namespace ZALNERO.Common.CommonTools
{
    /// <summary>
    /// Formatting of numbers for display.
    /// </summary>
    public static class NumberExtensions
    {
        /// <summary>
        /// The number with exactly the given count of decimals, in the current culture.
        /// </summary>
        public static string ToFixedDecimalString(this double value, int decimals)
        {
            return value.ToString("F" + decimals, CultureInfo.CurrentCulture);
        }
    }
}
