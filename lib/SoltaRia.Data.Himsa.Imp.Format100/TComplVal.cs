using System;
using System.IO;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// A complex admittance value (real and imaginary part, in hundredths of the unit), stored as two
    /// Int16 fields.
    /// </summary>
    class TComplVal : ISizeOf
    {
        private short argCompl1 = (short)NoahDefinitions.UndefInt;
        private short argCompl2 = (short)NoahDefinitions.UndefInt;

        /// <summary>
        /// An empty value: both parts undefined.
        /// </summary>
        public TComplVal()
        {
        }

        /// <summary>
        /// The parts rounded to whole numbers.
        /// </summary>
        public TComplVal(double realPart, double imaginaryPart)
        {
            argCompl1 = ToInt16(realPart);
            argCompl2 = ToInt16(imaginaryPart);
        }

        /// <summary>
        /// Real part (G).
        /// </summary>
        public short ArgCompl1
        {
            get { return argCompl1; }
        }

        /// <summary>
        /// Imaginary part (B).
        /// </summary>
        public short ArgCompl2
        {
            get { return argCompl2; }
        }

        public int Size
        {
            get { return 2 + 2; }
        }

        public bool IsValid()
        {
            return argCompl1 != NoahDefinitions.UndefInt && argCompl2 != NoahDefinitions.UndefInt;
        }

        internal void WriteToBlob(BinaryWriter bw)
        {
            bw.Write(argCompl1);
            bw.Write(argCompl2);
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            argCompl1 = br.ReadInt16();
            argCompl2 = br.ReadInt16();
        }

        public override string ToString()
        {
            return "G=" + argCompl1 + ", B=" + argCompl2;
        }

        /// <summary>
        /// Rounds to the nearest whole number, clamped to the Int16 range.
        /// </summary>
        private static short ToInt16(double value)
        {
            if (double.IsNaN(value))
            {
                return (short)NoahDefinitions.UndefInt;
            }

            return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(value, MidpointRounding.AwayFromZero)));
        }
    }
}
