using System;
using System.Runtime.InteropServices;

namespace ZALNERO.Common.CommonTools.MarshalTools
{
    /// <summary>
    /// Reading of structures and arrays laid out in a byte buffer (as the device sends them).
    /// </summary>
    public static class MarshalHelper
    {
        /// <summary>
        /// The unmanaged size of T in bytes.
        /// </summary>
        public static int SizeOf<T>() where T : struct
        {
            return Marshal.SizeOf(typeof(T));
        }

        /// <summary>
        /// The structure stored at the offset; the offset moves past it.
        /// </summary>
        public static T ReadStructure<T>(this byte[] data, ref int offset) where T : struct
        {
            int size = SizeOf<T>();
            if (offset < 0 || offset + size > data.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(offset), "The buffer ends before the structure " + typeof(T).Name);
            }

            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                T value = (T)Marshal.PtrToStructure(IntPtr.Add(handle.AddrOfPinnedObject(), offset), typeof(T));
                offset += size;
                return value;
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// The count items stored one after another at the offset; the offset moves past them.
        /// </summary>
        public static T[] ReadArray<T>(this byte[] data, ref int offset, int count) where T : struct
        {
            var items = new T[count];
            for (int i = 0; i < count; i++)
            {
                items[i] = ReadStructure<T>(data, ref offset);
            }

            return items;
        }
    }
}
