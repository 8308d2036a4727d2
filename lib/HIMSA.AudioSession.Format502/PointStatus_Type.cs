using System.Xml.Serialization;

namespace HIMSA.AudioSession.Format502
{
    /// <summary>
    /// Status of an audiogram point.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
    public enum PointStatus_Type
    {
    }
}
