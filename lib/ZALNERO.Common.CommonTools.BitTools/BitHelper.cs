using System;

namespace ZALNERO.Common.CommonTools.BitTools
{
    /// <summary>
    /// Tests of bits in values and flag enums.
    /// </summary>
    public static class BitHelper
    {
        /// <summary>
        /// True when every bit of the (non-zero) mask is set in the value.
        /// </summary>
        public static bool IsBitSet(this int value, int mask)
        {
            return mask != 0 && (value & mask) == mask;
        }

        /// <summary>
        /// True when every bit of the (non-zero) flag is set in the value.
        /// </summary>
        public static bool IsBitSet<T>(this T value, T flag) where T : struct, Enum
        {
            long mask = Convert.ToInt64(flag);
            return mask != 0 && (Convert.ToInt64(value) & mask) == mask;
        }
    }
}
