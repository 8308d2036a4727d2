/*
 * Exposes a window of a base stream, length bytes starting at offset, as a read-only stream.
 * Position is kept here, relative to the window. Each Read first moves the base stream to offset
 * plus that position, when the base stream can seek, then clamps the count to the bytes left in
 * the window. Disposing the window also disposes the base stream.
 */
using System;
using System.IO;

namespace ZALNERO.Common.IoTools
{
    /// <summary>
    /// A read-only stream over a part of another stream: length bytes from an offset. Reading moves the
    /// underlying stream as needed.
    /// </summary>
    public class PartialStream : Stream
    {
        private readonly Stream baseStream;
        private readonly long offset;
        private readonly long length;
        private long position;

        public PartialStream(Stream baseStream, long offset, long length)
        {
            this.baseStream = baseStream ?? throw new ArgumentNullException(nameof(baseStream));
            this.offset = offset;
            // A negative length becomes 0, so every Read then returns 0.
            this.length = Math.Max(0, length);
        }

        public override bool CanRead => baseStream.CanRead;

        public override bool CanSeek => baseStream.CanSeek;

        public override bool CanWrite => false;

        public override long Length => length;

        public override long Position
        {
            get { return position; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                // Position may go past Length; Read then finds nothing remaining and returns 0.
                position = value;
            }
        }

        public override int Read(byte[] buffer, int index, int count)
        {
            long remaining = length - position;
            if (remaining <= 0)
            {
                return 0;
            }

            // When the base stream cannot seek, reading goes on from wherever it stands, so offset
            // has no effect there.
            if (baseStream.CanSeek)
            {
                baseStream.Position = offset + position;
            }

            // The clamp always fits an int because count does. For example, with length 10,
            // position 8 and count 5, at most 2 bytes are read.
            int read = baseStream.Read(buffer, index, (int)Math.Min(count, remaining));
            position += read;
            return read;
        }

        public override long Seek(long seekOffset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    // Each case goes through the Position setter, so a negative target throws.
                    Position = seekOffset;
                    break;
                case SeekOrigin.Current:
                    Position = position + seekOffset;
                    break;
                default:
                    // End is taken from the window's length, not from the base stream's.
                    Position = length + seekOffset;
                    break;
            }

            return position;
        }

        public override void Flush()
        {
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException("A partial stream cannot change its length.");
        }

        public override void Write(byte[] buffer, int index, int count)
        {
            throw new NotSupportedException("A partial stream is read-only.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The window owns the base stream: disposing the window disposes it too.
                baseStream.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
