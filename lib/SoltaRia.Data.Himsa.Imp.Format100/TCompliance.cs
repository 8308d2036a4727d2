/*
 * Pairs a TComplUnit with a TComplVal as one admittance value and writes or reads them in that
 * order, unit first. It is valid only when both parts are valid. A default instance therefore
 * reports itself invalid, because its value starts with both parts undefined.
 */
using System.IO;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// A single admittance value with its units (8 bytes: unit pair, then value).
    /// </summary>
    class TCompliance : ISizeOf
    {
        private TComplUnit unit = new TComplUnit();
        private TComplVal value = new TComplVal();

        /// <summary>
        /// An empty, invalid compliance.
        /// </summary>
        public TCompliance()
        {
        }

        public TCompliance(TComplUnit unit, TComplVal value)
        {
            this.unit = unit;
            this.value = value;
        }

        public TComplUnit Unit
        {
            get { return unit; }
        }

        public TComplVal Value
        {
            get { return value; }
        }

        public int Size
        {
            get { return unit.Size + value.Size; }
        }

        public bool IsValid()
        {
            return unit.IsValid() && value.IsValid();
        }

        internal void WriteToBlob(BinaryWriter bw)
        {
            unit.WriteToBlob(bw);
            value.WriteToBlob(bw);
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            // Fills the existing unit and value in place, in the order WriteToBlob writes them.
            unit.ReadFromBlob(br);
            value.ReadFromBlob(br);
        }

        public override string ToString()
        {
            return unit + ", " + value;
        }
    }
}
