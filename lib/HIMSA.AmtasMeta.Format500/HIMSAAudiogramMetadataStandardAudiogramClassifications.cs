/*
 * Anonymous XML type inside the metadata root whose one property is written as an AMCLASS child
 * element.
 */
using System.Xml.Serialization;

namespace HIMSA.AmtasMeta.Format500
{
    /// <summary>
    /// The classifications of an audiogram.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.himsa.com/Measurement/AudiogramMetadata/500")]
    public class HIMSAAudiogramMetadataStandardAudiogramClassifications
    {
        public HIMSAAudiogramMetadataStandardAudiogramClassificationsAMCLASS AMCLASS { get; set; }
    }
}
