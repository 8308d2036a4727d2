/*
 * Holds one tympanogram point, a pressure and a TComplVal, and writes or reads it as a 2-byte
 * pressure followed by the value's bytes. An empty point carries UndefInt in the pressure and in
 * both parts of its value.
 */
using System;
using System.IO;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// One tympanogram point: pressure in daPa and the admittance there (6 bytes).
    /// </summary>
    class TComplPoint : ISizeOf
    {
        private short pressure = (short)NoahDefinitions.UndefInt;
        private TComplVal value = new TComplVal();

        /// <summary>
        /// An empty point.
        /// </summary>
        public TComplPoint()
        {
        }

        /// <summary>
        /// The pressure rounded to whole daPa.
        /// </summary>
        public TComplPoint(double pressure, TComplVal value)
        {
            // Rounding goes half away from zero and the result is clamped to the Int16 range
            // before the cast, so 12.5 gives 13, -12.5 gives -13 and 40000 gives 32767 instead of
            // wrapping around.
            this.pressure = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(pressure, MidpointRounding.AwayFromZero)));
            this.value = value;
        }

        public short Pressure
        {
            get { return pressure; }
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
            // Pressure comes first; ReadFromBlob reads the fields back in the same order.
            bw.Write(pressure);
            value.WriteToBlob(bw);
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            pressure = br.ReadInt16();
            value.ReadFromBlob(br);
        }

        public override string ToString()
        {
            return pressure + " daPa: " + value;
        }
    }
}
