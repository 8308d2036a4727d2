/*
 * Holds one reflex point as an Int16 time plus a TComplVal, and moves it to and from a binary
 * blob: time first, then the real and imaginary parts, six bytes in all as Size reports. Both
 * fields start at the undefined marker until constructed or read.
 */
using System;
using System.IO;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// One reflex point: time in milliseconds and the admittance change (6 bytes).
    /// </summary>
    class TReflexPoint : ISizeOf
    {
        private short time = (short)NoahDefinitions.UndefInt;
        private TComplVal value = new TComplVal();

        /// <summary>
        /// An empty point.
        /// </summary>
        public TReflexPoint()
        {
        }

        /// <summary>
        /// The time rounded to whole milliseconds.
        /// </summary>
        public TReflexPoint(double time, TComplVal value)
        {
            // Rounds half away from zero, then clamps to the Int16 range, e.g. 12.5 becomes 13 and
            // 40000 becomes 32767.
            this.time = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(time, MidpointRounding.AwayFromZero)));
            // The value is kept by reference, so a later ReadFromBlob on this point overwrites the
            // caller's TComplVal too.
            this.value = value;
        }

        public short Time
        {
            get { return time; }
        }

        public TComplVal Value
        {
            get { return value; }
        }

        public int Size
        {
            get { return 2 + value.Size; }
        }

        internal void WriteToBlob(BinaryWriter bw)
        {
            bw.Write(time);
            value.WriteToBlob(bw);
        }

        /// <summary>
        /// Reads in the same order WriteToBlob writes.
        /// </summary>
        internal void ReadFromBlob(BinaryReader br)
        {
            time = br.ReadInt16();
            value.ReadFromBlob(br);
        }

        public override string ToString()
        {
            return time + " ms: " + value;
        }
    }
}
