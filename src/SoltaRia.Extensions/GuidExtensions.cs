/*
 * Reverses ToGuid by reading the first eight Guid bytes as ticks. A Guid made any other way can
 * give ticks out of range, and DateTime then throws.
 */
namespace SoltaRia.Extensions
{
    using System;

    internal static class GuidExtensions
    {
        public static DateTime ToDateTime(this Guid guid)
        {
            var bytes = guid.ToByteArray();
            Array.Resize(ref bytes, 8);
            return new DateTime(BitConverter.ToInt64(bytes, 0));
        }
    }
}
