using System.Xml.Serialization;

namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// The public data of one ear's impedance action in format 501: its tympanograms and acoustic
    /// reflexes.
    /// </summary>
    [XmlRoot("HIMSAAdmittanceStandard", Namespace = "http://www.himsa.com/Measurement/Admittance/501", IsNullable = false)]
    public class HIMSAAdmittanceStandard
    {
        public HIMSAAdmittanceStandard()
        {
            Version = 501;
        }

        [XmlElement("TympanogramTest")]
        public TympanogramTest_Type[] TympanogramTest { get; set; }

        [XmlElement("ReflexTest")]
        public ReflexTest_Type[] ReflexTest { get; set; }

        [XmlAttribute]
        public int Version { get; set; }
    }
}
