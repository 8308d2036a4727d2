using System.Xml.Serialization;

namespace HIMSA.AudioSession.Format502
{
    /// <summary>
    /// Hearing instrument condition during an audiogram.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
    public enum HearingInstrumentCondition_Type
    {
        NoCondition,
    }
}
