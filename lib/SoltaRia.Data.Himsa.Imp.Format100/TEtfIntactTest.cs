/*
 * Builds the record of a Eustachian tube function test with intact eardrum from the session
 * document and writes or reads it in binary. LoadFromXML takes up to three tympanograms of the
 * ETF1 test; the first also supplies the base class's measurement conditions. It then derives the
 * pressure shift from the tympanograms' peak pressures. WriteToBlob writes all three slots
 * whatever the count, so the record keeps its fixed size. ReadFromBlob reads them back and forces
 * the count into range.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// Eustachian tube function with intact eardrum: up to three tympanograms (peak pressure and curve
    /// each), their count and the largest shift of peak pressure between them
    /// (4 + 2 + 2 + 3 * 1508 = 4532 bytes).
    /// </summary>
    class TEtfIntactTest : TTyMeasCond
    {
        /// <summary>
        /// Tympanograms the record has room for.
        /// </summary>
        public const int MaxTympanograms = 3;

        /// <summary>
        /// The arrays always have MaxTympanograms slots; only the first count of them are
        /// meaningful.
        /// </summary>
        private readonly short[] pressures = new short[MaxTympanograms];
        private readonly TComplCrv[] curves = new TComplCrv[MaxTympanograms];
        private short count;
        private short pressureShift = (short)NoahDefinitions.UndefInt;

        public TEtfIntactTest()
        {
            for (int i = 0; i < MaxTympanograms; i++)
            {
                pressures[i] = (short)NoahDefinitions.UndefInt;
                curves[i] = new TComplCrv();
            }
        }

        public int Count
        {
            get { return count; }
        }

        /// <summary>
        /// Largest difference between the tympanograms' peak pressures, in daPa.
        /// </summary>
        public short PressureShift
        {
            get { return pressureShift; }
        }

        public IEnumerable<short> PeakPressures
        {
            get { return pressures.Take(count); }
        }

        public override int Size
        {
            // Example: with a curve size of 1506 bytes each slot takes 2 + 1506 = 1508 bytes, so
            // the three slots add 4524 bytes to the base size and the two counters.
            get { return base.Size + 2 + 2 + MaxTympanograms * (2 + curves[0].Size); }
        }

        public bool IsValid()
        {
            return count > 0;
        }

        /// <summary>
        /// Reads the tympanograms of the session's ETF1 test.
        /// </summary>
        internal void LoadFromXML(XmlElement root)
        {
            XmlNodeList tymps = XmlHelper.SelectNodes(root, "Session/Test/Data/RecordedData[./Settings/TypeSettings/Etf1]/Measured[./XYDataOrigin = 'TympTestData']");
            count = 0;
            foreach (XmlElement tymp in tymps)
            {
                // Tympanograms beyond the third are ignored.
                if (count == MaxTympanograms)
                {
                    break;
                }

                // Measurement conditions come from the first tympanogram only.
                if (count == 0)
                {
                    base.LoadFromXML(tymp);
                }

                pressures[count] = Extensions.ToInt16(XmlHelper.SelectSingleNode(tymp, "PeakPressure")?.InnerText);
                curves[count].LoadFromXML(XmlHelper.SelectNodes(tymp, "Measurement/XYZData"));
                count++;
            }

            // Undefined peaks are left out before the shift is taken, and a shift needs at least
            // two defined peaks. Example: peaks -20, UndefInt and 35 give 35 - (-20) = 55 daPa,
            // while a single defined peak gives UndefInt.
            List<short> peaks = pressures.Take(count).Where(p => p != NoahDefinitions.UndefInt).ToList();
            pressureShift = peaks.Count > 1 ? (short)(peaks.Max() - peaks.Min()) : (short)NoahDefinitions.UndefInt;
        }

        internal new void WriteToBlob(BinaryWriter bw)
        {
            base.WriteToBlob(bw);
            bw.Write(count);
            bw.Write(pressureShift);
            for (int i = 0; i < MaxTympanograms; i++)
            {
                bw.Write(pressures[i]);
                curves[i].WriteToBlob(bw);
            }
        }

        internal new void ReadFromBlob(BinaryReader br)
        {
            base.ReadFromBlob(br);
            count = br.ReadInt16();
            pressureShift = br.ReadInt16();
            for (int i = 0; i < MaxTympanograms; i++)
            {
                pressures[i] = br.ReadInt16();
                curves[i].ReadFromBlob(br);
            }

            // A count read from a blob that is negative or above three is reset to zero, so
            // ToString's loop stays inside the arrays and IsValid reports such a record invalid.
            if (count < 0 || count > MaxTympanograms)
            {
                count = 0;
            }
        }

        public override string ToString()
        {
            var text = new StringBuilder(base.ToString());
            text.Append("tympanograms = ").Append(count).Append('\n');
            text.Append("pressure shift = ").Append(pressureShift).Append('\n');
            for (int i = 0; i < count; i++)
            {
                text.Append("peak ").Append(i + 1).Append(" = ").Append(pressures[i]).Append(", points = ").Append(curves[i].Count).Append('\n');
            }

            return text.ToString();
        }
    }
}
