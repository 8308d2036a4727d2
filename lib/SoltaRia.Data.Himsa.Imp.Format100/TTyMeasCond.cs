using System.Globalization;
using System.IO;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// The measurement conditions that open every impedance record: probe tone frequency in Hz and the
    /// recording mode (4 bytes).
    /// </summary>
    class TTyMeasCond : ISizeOf
    {
        protected short probeFreq = (short)NoahDefinitions.UndefInt;
        protected ERecordMode recordMode = ERecordMode.non_Compensated;

        public short ProbeFrequency
        {
            get { return probeFreq; }
        }

        public virtual int Size
        {
            get { return 2 + 2; }
        }

        /// <summary>
        /// Reads the probe frequency of a Measured element.
        /// </summary>
        internal virtual void LoadFromXML(XmlElement element)
        {
            XmlElement frequency = XmlHelper.SelectSingleNode(element, "ProbeFrequency");
            if (frequency != null && short.TryParse(frequency.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out short value))
            {
                probeFreq = value;
            }
        }

        internal void WriteToBlob(BinaryWriter bw)
        {
            bw.Write(probeFreq);
            bw.Write((short)recordMode);
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            probeFreq = br.ReadInt16();
            recordMode = (ERecordMode)br.ReadInt16();
        }

        public override string ToString()
        {
            return "probeFreq = " + probeFreq + "\n" + "recordMode = " + recordMode + "\n";
        }
    }
}
