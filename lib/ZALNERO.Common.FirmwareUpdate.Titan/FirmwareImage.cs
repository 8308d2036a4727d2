using System;
using System.IO;
using System.Text;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.FirmwareUpdate.Titan
{
    /// <summary>
    /// A firmware image of the instrument, read from an image file and written to the
    /// instrument's flash.
    /// </summary>
    /// <remarks>
    /// Image layout (little-endian):
    /// <code>
    ///  0      4 bytes  tag: "TMCU" (MCU code) or "TDSP" (a DSP program)
    ///  4      UInt16   code type: 0 for the MCU, the <see cref="DspCodeType"/> of a DSP program
    ///  6      UInt16   major version (the hardware major version the image is made for)
    ///  8      UInt16   minor version
    /// 10      UInt16   build
    /// 12      UInt32   code length N
    /// 16      N bytes  code
    /// 16+N    UInt32   checksum: the sum of the code bytes
    /// </code>
    /// </remarks>
    internal sealed class FirmwareImage
    {
        internal const string McuTag = "TMCU";
        internal const string DspTag = "TDSP";

        private const int HeaderLength = 16;
        private const int ProgressBlock = 4096;

        /// <summary>Opens (1) or closes (0) the flash of one code type for writing.</summary>
        private const ushort ControlFlashAccessCommand = 0x07f1;
        /// <summary>Writes one block of code at an offset of the opened flash.</summary>
        private const ushort WriteFlashBlockCommand = 0x07f3;
        private const int SendBlockSize = 4096;

        private FirmwareImage(string tag, int codeType, Version version, uint codeLength)
        {
            Tag = tag;
            CodeType = codeType;
            Version = version;
            CodeLength = codeLength;
        }

        public string Tag { get; }

        public int CodeType { get; }

        public Version Version { get; }

        public uint CodeLength { get; }

        public byte[] Code { get; private set; }

        public uint Checksum { get; private set; }

        /// <summary>
        /// Reads the header at the stream's position; the stream is left after the header.
        /// </summary>
        internal static FirmwareImage ReadHeader(Stream stream)
        {
            byte[] header = new byte[HeaderLength];
            if (ReadFully(stream, header, 0, HeaderLength) < HeaderLength)
                throw new InvalidDataException("The firmware image is shorter than its header.");

            string tag = Encoding.ASCII.GetString(header, 0, 4);
            if (tag != McuTag && tag != DspTag)
                throw new InvalidDataException("The file is no firmware image.");

            int codeType = BitConverter.ToUInt16(header, 4);
            var version = new Version(BitConverter.ToUInt16(header, 6), BitConverter.ToUInt16(header, 8), BitConverter.ToUInt16(header, 10));
            return new FirmwareImage(tag, codeType, version, BitConverter.ToUInt32(header, 12));
        }

        /// <summary>
        /// Reads a whole image with the tag <paramref name="expectedTag"/> and checks its length
        /// and checksum.
        /// </summary>
        internal static FirmwareImage Read(Stream stream, string expectedTag, Action<int> progress)
        {
            FirmwareImage image = ReadHeader(stream);
            if (image.Tag != expectedTag)
                throw new InvalidDataException("The firmware image is a " + image.Tag + " image, not a " + expectedTag + " image.");

            var code = new byte[image.CodeLength];
            int read = 0;
            while (read < code.Length)
            {
                int count = ReadFully(stream, code, read, Math.Min(ProgressBlock, code.Length - read));
                if (count == 0)
                    throw new InvalidDataException("The firmware image is shorter than its code length.");
                read += count;
                progress?.Invoke((int)(100L * read / code.Length));
            }

            var checksumBytes = new byte[4];
            if (ReadFully(stream, checksumBytes, 0, 4) < 4)
                throw new InvalidDataException("The firmware image has no checksum.");

            uint checksum = BitConverter.ToUInt32(checksumBytes, 0);
            if (checksum != Sum(code))
                throw new InvalidDataException("The checksum of the firmware image is wrong.");

            image.Code = code;
            image.Checksum = checksum;
            progress?.Invoke(100);
            return image;
        }

        /// <summary>
        /// Writes the code to the instrument's flash: opens the flash of the code type, sends the
        /// code in blocks and closes the flash with the checksum, which the instrument checks.
        /// </summary>
        internal void Send(IStandardCommunication communication)
        {
            var parameters = new Parameters();
            parameters.Write((byte)1);
            parameters.Write((ushort)CodeType);
            communication.SendCommand(ControlFlashAccessCommand, ref parameters);

            for (int offset = 0; offset < Code.Length; offset += SendBlockSize)
            {
                int length = Math.Min(SendBlockSize, Code.Length - offset);
                parameters = new Parameters();
                parameters.Write((ushort)CodeType);
                parameters.Write((uint)offset);
                communication.SendCommand(WriteFlashBlockCommand, ref parameters, new MemoryStream(Code, offset, length), length);
            }

            parameters = new Parameters();
            parameters.Write((byte)0);
            parameters.Write((ushort)CodeType);
            parameters.Write(Checksum);
            communication.SendCommand(ControlFlashAccessCommand, ref parameters);
        }

        private static uint Sum(byte[] code)
        {
            uint sum = 0;
            foreach (byte value in code)
                sum += value;
            return sum;
        }

        private static int ReadFully(Stream stream, byte[] buffer, int offset, int count)
        {
            int total = 0;
            while (total < count)
            {
                int read = stream.Read(buffer, offset + total, count - total);
                if (read == 0)
                    break;
                total += read;
            }
            return total;
        }
    }
}
