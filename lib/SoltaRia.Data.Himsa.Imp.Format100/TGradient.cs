/*
 * Holds a tympanogram gradient as a complex value plus a unit, and moves it to and from a binary
 * blob. The value's own bytes go first, then the unit as a 16-bit integer. ReadFromBlob mirrors
 * WriteToBlob, so both must keep that order.
 */
using System.IO;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// A tympanogram gradient: the value and the unit it is given in (6 bytes).
    /// </summary>
    class TGradient : ISizeOf
    {
        private TComplVal value = new TComplVal();
        private EUnit unit = EUnit.undefined;

        /// <summary>
        /// An empty, invalid gradient.
        /// </summary>
        public TGradient()
        {
        }

        public TGradient(TComplVal value, EUnit unit)
        {
            this.value = value;
            this.unit = unit;
        }

        public TComplVal Value
        {
            get { return value; }
        }

        public EUnit Unit
        {
            get { return unit; }
        }

        public int Size
        {
            get { return value.Size + 2; }
        }

        public bool IsValid()
        {
            // A default-built gradient fails this test because its unit starts undefined.
            return unit != EUnit.undefined && value.IsValid();
        }

        internal void WriteToBlob(BinaryWriter bw)
        {
            value.WriteToBlob(bw);
            bw.Write((short)unit);
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            value.ReadFromBlob(br);
            unit = (EUnit)br.ReadInt16();
        }

        public override string ToString()
        {
            return value + " " + unit;
        }
    }
}
