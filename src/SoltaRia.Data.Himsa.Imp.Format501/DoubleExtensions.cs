/*
 * Treats a double as valid unless it is NaN or exactly equals one of four fixed reserved values.
 * IsInvalid is the exact negation of IsValid.
 */
namespace SoltaRia.Data.Himsa.Imp.Format501
{
    internal static class DoubleExtensions
    {
        public static bool IsValid(this double value)
        {
            return value != double.MinValue
                && value != -2147483648d
                && value != -32767d
                && value != 32700d
                && !double.IsNaN(value);
        }

        public static bool IsInvalid(this double value)
        {
            return !IsValid(value);
        }
    }
}
