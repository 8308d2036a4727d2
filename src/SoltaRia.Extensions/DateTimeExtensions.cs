/*
 * Stores a DateTime's tick count in the first eight bytes of a Guid and pads the rest with zeros.
 * DateTime.Kind is not stored.
 */
namespace SoltaRia.Extensions
{
    using System;

    internal static class DateTimeExtensions
    {
        public static Guid ToGuid(this DateTime datetime)
        {
            var bytes = BitConverter.GetBytes(datetime.Ticks);
            Array.Resize(ref bytes, 16);
            return new Guid(bytes);
        }
    }
}
