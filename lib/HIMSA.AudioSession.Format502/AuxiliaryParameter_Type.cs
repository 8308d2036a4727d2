using System.Xml.Serialization;

namespace HIMSA.AudioSession.Format502
{
    /// <summary>
    /// Speech material or other auxiliary parameter of an audiogram.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
    public enum AuxiliaryParameter_Type
    {
        NoAuxiliaryParameter,
    }
}
