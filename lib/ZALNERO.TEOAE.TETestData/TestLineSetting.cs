using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// One frequency band of a TE test: its edges as shown (Hz) and as evaluated (exact, Hz), its
    /// centre frequency (0 for none), the SNR (dB) the band needs to pass and whether it must pass.
    /// </summary>
    public class TestLineSetting
    {
        public TestLineSetting()
        {
            MinSNR = 6;
        }

        public int StartFrequency { get; set; }

        public int EndFrequency { get; set; }

        public int ExactStartFrequency { get; set; }

        public int ExactEndFrequency { get; set; }

        public int CenterFrequency { get; set; }

        public int MinSNR { get; set; }

        public bool Mandatory { get; set; }

        /// <summary>
        /// The name the band is shown under.
        /// </summary>
        public string LineName { get; set; }

        public TestLineSetting Copy
        {
            get { return (TestLineSetting)MemberwiseClone(); }
        }

        /// <summary>
        /// Whether the other band has the same evaluated edges.
        /// </summary>
        public bool HasSameBand(TestLineSetting other)
        {
            return other != null && ExactStartFrequency == other.ExactStartFrequency && ExactEndFrequency == other.ExactEndFrequency;
        }

        /// <summary>
        /// Writes the band as a Line element of the parent.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            XmlElement line = parent.AddElement("Line");
            line.WriteValue("@Start", StartFrequency);
            line.WriteValue("@End", EndFrequency);
            line.WriteValue("@ExactStart", ExactStartFrequency);
            line.WriteValue("@ExactEnd", ExactEndFrequency);
            line.WriteValue("@Center", CenterFrequency);
            line.WriteValue("@MinSNR", MinSNR);
            line.WriteValue("@Mandatory", Mandatory);
        }

        /// <summary>
        /// Reads a band written by SaveToXML; missing exact edges are the shown ones.
        /// </summary>
        public static TestLineSetting LoadFromXML(XmlElement line)
        {
            var setting = new TestLineSetting
            {
                StartFrequency = line.ReadValue("@Start", 0),
                EndFrequency = line.ReadValue("@End", 0),
                CenterFrequency = line.ReadValue("@Center", 0),
                MinSNR = line.ReadValue("@MinSNR", 6),
                Mandatory = line.ReadValue("@Mandatory", false)
            };
            setting.ExactStartFrequency = line.ReadValue("@ExactStart", setting.StartFrequency);
            setting.ExactEndFrequency = line.ReadValue("@ExactEnd", setting.EndFrequency);
            return setting;
        }
    }
}
