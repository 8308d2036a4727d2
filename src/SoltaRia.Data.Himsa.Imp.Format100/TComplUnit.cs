/*
 * Holds a pair of EUnit values, a real and an imaginary part, and stores them in a binary blob as
 * two Int16 values with the real part first.
 */
using System;
using System.IO;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    class TComplUnit : ISizeOf
    {
        private EUnit argUnit1 = EUnit.undefined;  // Komplex
        private EUnit argUnit2 = EUnit.undefined;  // Imagainaer

        /// <summary>
        /// Both parts start undefined, so IsValid stays false until the two-argument constructor or
        /// ReadFromBlob sets them.
        /// </summary>
        public TComplUnit() { argUnit1 = EUnit.undefined; argUnit2 = EUnit.undefined; } // empty & invalid init
        public TComplUnit(EUnit realPart, EUnit imaginaryPart)
        {
            argUnit1 = realPart;
            argUnit2 = imaginaryPart;
        }
        public EUnit ArgUnit1 { get { return argUnit1; } }
        public EUnit ArgUnit2 { get { return argUnit2; } }

        public bool IsValid()
        {
            return (ArgUnit1 != EUnit.undefined && ArgUnit2 != EUnit.undefined);
        }

        /// <summary>
        /// Must keep the same order as ReadFromBlob; each part is cast to Int16, so the blob takes
        /// the 4 bytes that Size reports.
        /// </summary>
        public void WriteToBlob(BinaryWriter bw)
        {
            bw.Write((Int16)ArgUnit1);
            bw.Write((Int16)ArgUnit2);
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            argUnit1 = (EUnit)br.ReadInt16(); // Komplex
            argUnit2 = (EUnit)br.ReadInt16(); // Imagainaer
        }

        public override string ToString()
        {
            return ("Real(G)=" + argUnit1.ToString() + ", Imagnary(B)=" + argUnit2.ToString());
        }
        public int Size
        {
            get { return (4); }
        }
    }
}
