using System;
using System.IO;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// The parameter block of a command, a reply or an event: little-endian values written and read
    /// one after the other from a cursor. Bytes never written read as zero.
    /// </summary>
    public class Parameters
    {
        /// <summary>
        /// Size of a new block; it grows when more is written.
        /// </summary>
        private const int InitialSize = 64;

        private byte[] buffer = new byte[InitialSize];
        private int length;

        /// <summary>
        /// Gets or sets the cursor, in bytes from the start of the block.
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Gets the number of bytes in the block (up to the last byte written).
        /// </summary>
        public int Length
        {
            get { return length; }
        }

        /// <summary>
        /// Gets a copy of the block's bytes.
        /// </summary>
        public byte[] Parameters8
        {
            get
            {
                var result = new byte[length];
                Buffer.BlockCopy(buffer, 0, result, 0, length);
                return result;
            }
        }

        /// <summary>
        /// Empties the block and moves the cursor to its start.
        /// </summary>
        public void Clear()
        {
            Array.Clear(buffer, 0, buffer.Length);
            length = 0;
            Position = 0;
        }

        /// <summary>
        /// Moves the cursor to the start of the block.
        /// </summary>
        public void ResetPosition()
        {
            Position = 0;
        }

        /// <summary>
        /// Replaces the block with the bytes of <paramref name="source"/> from <paramref name="offset"/> on.
        /// </summary>
        public void CopyFrom(byte[] source, int offset)
        {
            Clear();
            WriteBytes(source, offset, source.Length - offset);
            Position = 0;
        }

        /// <summary>Writes a byte.</summary>
        public void Write(byte value)
        {
            WriteBytes(new[] { value }, 0, 1);
        }

        /// <summary>Writes a boolean as a byte (1: true, 0: false).</summary>
        public void Write(bool value)
        {
            Write((byte)(value ? 1 : 0));
        }

        /// <summary>Writes an enum value as its underlying type.</summary>
        public void Write(Enum value)
        {
            switch (Type.GetTypeCode(Enum.GetUnderlyingType(value.GetType())))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                    Write(Convert.ToByte(value));
                    break;
                case TypeCode.Int16:
                case TypeCode.UInt16:
                    Write(unchecked((short)Convert.ToInt64(value)));
                    break;
                default:
                    Write(unchecked((int)Convert.ToInt64(value)));
                    break;
            }
        }

        /// <summary>Writes a signed byte.</summary>
        public void Write(sbyte value)
        {
            WriteBytes(new[] { (byte)value }, 0, 1);
        }

        /// <summary>Writes a 16-bit value.</summary>
        public void Write(short value)
        {
            WriteBytes(BitConverter.GetBytes(value), 0, 2);
        }

        /// <summary>Writes an unsigned 16-bit value.</summary>
        public void Write(ushort value)
        {
            WriteBytes(BitConverter.GetBytes(value), 0, 2);
        }

        /// <summary>Writes a 32-bit value.</summary>
        public void Write(int value)
        {
            WriteBytes(BitConverter.GetBytes(value), 0, 4);
        }

        /// <summary>Writes an unsigned 32-bit value.</summary>
        public void Write(uint value)
        {
            WriteBytes(BitConverter.GetBytes(value), 0, 4);
        }

        /// <summary>Writes a 32-bit float.</summary>
        public void Write(float value)
        {
            WriteBytes(BitConverter.GetBytes(value), 0, 4);
        }

        /// <summary>
        /// Writes <paramref name="value"/> converted to <typeparamref name="T"/> (a number type or an
        /// enum, written as its underlying type); e.g. Write&lt;short&gt;(12.6) writes 13.
        /// </summary>
        public void Write<T>(object value)
        {
            Type type = typeof(T).IsEnum ? Enum.GetUnderlyingType(typeof(T)) : typeof(T);
            if (value is Enum)
            {
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            }

            object converted = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    Write((byte)((bool)converted ? 1 : 0));
                    break;
                case TypeCode.Byte:
                    Write((byte)converted);
                    break;
                case TypeCode.SByte:
                    Write((sbyte)converted);
                    break;
                case TypeCode.Int16:
                    Write((short)converted);
                    break;
                case TypeCode.UInt16:
                    Write((ushort)converted);
                    break;
                case TypeCode.Int32:
                    Write((int)converted);
                    break;
                case TypeCode.UInt32:
                    Write((uint)converted);
                    break;
                case TypeCode.Single:
                    Write((float)converted);
                    break;
                default:
                    throw new NotSupportedException("Parameters cannot hold values of type " + typeof(T).Name + ".");
            }
        }

        /// <summary>
        /// Reads a value of <typeparamref name="T"/> (a number type or an enum).
        /// </summary>
        public T Read<T>()
        {
            Type type = typeof(T).IsEnum ? Enum.GetUnderlyingType(typeof(T)) : typeof(T);
            object value;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    value = ReadBoolean();
                    break;
                case TypeCode.Byte:
                    value = ReadByte();
                    break;
                case TypeCode.SByte:
                    value = (sbyte)ReadByte();
                    break;
                case TypeCode.Int16:
                    value = ReadInt16();
                    break;
                case TypeCode.UInt16:
                    value = ReadUInt16();
                    break;
                case TypeCode.Int32:
                    value = ReadInt32();
                    break;
                case TypeCode.UInt32:
                    value = ReadUInt32();
                    break;
                case TypeCode.Single:
                    value = ReadSingle();
                    break;
                default:
                    throw new NotSupportedException("Parameters cannot hold values of type " + typeof(T).Name + ".");
            }

            return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), value) : (T)value;
        }

        /// <summary>Reads a byte.</summary>
        public byte ReadByte()
        {
            return ReadBytes(1)[0];
        }

        /// <summary>Reads a byte as a boolean (non-zero is true).</summary>
        public bool ReadBoolean()
        {
            return ReadByte() != 0;
        }

        /// <summary>Reads a 16-bit value.</summary>
        public short ReadInt16()
        {
            return BitConverter.ToInt16(ReadBytes(2), 0);
        }

        /// <summary>Reads an unsigned 16-bit value.</summary>
        public ushort ReadUInt16()
        {
            return BitConverter.ToUInt16(ReadBytes(2), 0);
        }

        /// <summary>Reads a 32-bit value.</summary>
        public int ReadInt32()
        {
            return BitConverter.ToInt32(ReadBytes(4), 0);
        }

        /// <summary>Reads an unsigned 32-bit value.</summary>
        public uint ReadUInt32()
        {
            return BitConverter.ToUInt32(ReadBytes(4), 0);
        }

        /// <summary>Reads a 32-bit float.</summary>
        public float ReadSingle()
        {
            return BitConverter.ToSingle(ReadBytes(4), 0);
        }

        /// <summary>
        /// Writes raw bytes at the cursor, growing the block where needed.
        /// </summary>
        internal void WriteBytes(byte[] source, int offset, int count)
        {
            if (Position + count > buffer.Length)
            {
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, Position + count));
            }

            Buffer.BlockCopy(source, offset, buffer, Position, count);
            Position += count;
            length = Math.Max(length, Position);
        }

        /// <summary>
        /// Reads raw bytes at the cursor; bytes past the block read as zero.
        /// </summary>
        private byte[] ReadBytes(int count)
        {
            if (Position < 0)
            {
                throw new EndOfStreamException("The parameter cursor is before the block.");
            }

            var result = new byte[count];
            int available = Math.Max(0, Math.Min(count, buffer.Length - Position));
            Buffer.BlockCopy(buffer, Position, result, 0, available);
            Position += count;
            return result;
        }
    }
}
