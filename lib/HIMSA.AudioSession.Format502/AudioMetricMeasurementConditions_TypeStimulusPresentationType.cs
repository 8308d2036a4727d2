using System.Xml.Serialization;

namespace HIMSA.AudioSession.Format502
{
    /// <summary>
    /// How an audiogram's stimulus or masker is presented.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
    public enum AudioMetricMeasurementConditions_TypeStimulusPresentationType
    {
        NoPresentationType,
    }
}
