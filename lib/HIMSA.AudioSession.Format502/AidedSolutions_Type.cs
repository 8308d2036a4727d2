using System.Xml.Serialization;

namespace HIMSA.AudioSession.Format502
{
    /// <summary>
    /// Hearing device solution an aided audiogram was measured with.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
    public enum AidedSolutions_Type
    {
        None,
    }
}
