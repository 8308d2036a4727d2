using System.Xml.Serialization;

namespace HIMSA.AmtasMeta.Format500
{
    /// <summary>
    /// Whether the two ears' hearing losses are symmetric.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.himsa.com/Measurement/AudiogramMetadata/500")]
    public enum HIMSAAudiogramMetadataStandardAudiogramClassificationsAMCLASSSymmetry
    {
        Symmetric,
        Asymmetric,
    }
}
