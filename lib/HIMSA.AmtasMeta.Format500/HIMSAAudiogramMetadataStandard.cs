/*
 * Root element of the audiogram metadata document in the format 500 namespace: XmlSerializer
 * writes the classifications as its child and the version as an integer-typed attribute.
 */
using System.Xml.Serialization;

namespace HIMSA.AmtasMeta.Format500
{
    /// <summary>
    /// HIMSA's audiogram metadata (format 500): the classifications an automated audiometry test made.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.himsa.com/Measurement/AudiogramMetadata/500")]
    [XmlRoot(Namespace = "http://www.himsa.com/Measurement/AudiogramMetadata/500", IsNullable = false)]
    public class HIMSAAudiogramMetadataStandard
    {
        public HIMSAAudiogramMetadataStandard()
        {
            // Each new instance starts at version 500, so a serialized document carries it unless
            // a caller changes the value.
            Version = "500";
        }

        public HIMSAAudiogramMetadataStandardAudiogramClassifications AudiogramClassifications { get; set; }

        [XmlAttribute(DataType = "integer")]
        public string Version { get; set; }
    }
}
