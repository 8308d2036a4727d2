using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Tests.Firmware
{
    /// <summary>
    /// Builds firmware images: tag, code type, version, code length, code and the sum of the code
    /// bytes, little-endian.
    /// </summary>
    internal static class FirmwareImages
    {
        public static byte[] Image(string tag, int codeType, Version version, byte[] code)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(Encoding.ASCII.GetBytes(tag));
            writer.Write((ushort)codeType);
            writer.Write((ushort)version.Major);
            writer.Write((ushort)version.Minor);
            writer.Write((ushort)version.Build);
            writer.Write((uint)code.Length);
            writer.Write(code);
            writer.Write((uint)code.Sum(value => value));
            return stream.ToArray();
        }

        public static byte[] Code(int length)
        {
            return Enumerable.Range(0, length).Select(index => (byte)(index * 7)).ToArray();
        }
    }
}
