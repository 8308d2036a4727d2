/*
 * Flags NaN, double.MinValue and three fixed numbers as invalid doubles.
 */
namespace SoltaRia.Extensions
{
    internal static class DoubleExtensions
    {
        public static bool IsValid(this double value)
        {
            // Equality is exact, so infinities and 32700.5 count as valid.
            return value != double.MinValue && value != -2147483648 && value != -32767 && value != 32700 && !double.IsNaN(value);
        }

        public static bool IsInvalid(this double value)
        {
            return !value.IsValid();
        }
    }
}
