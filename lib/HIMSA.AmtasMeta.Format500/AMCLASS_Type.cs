using System.Xml.Serialization;

namespace HIMSA.AmtasMeta.Format500
{
    /// <summary>
    /// The automated audiogram classification of one ear: severity, site of lesion and configuration.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/AudiogramMetadata/500")]
    public class AMCLASS_Type
    {
        public string Severity { get; set; }

        public string Site { get; set; }

        public string Configuration { get; set; }
    }
}
