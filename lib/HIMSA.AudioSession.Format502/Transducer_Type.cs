using System.Xml.Serialization;

namespace HIMSA.AudioSession.Format502
{
    /// <summary>
    /// Transducer of an audiogram's stimulus or masker.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
    public enum Transducer_Type
    {
        NoTransducerType,
    }
}
