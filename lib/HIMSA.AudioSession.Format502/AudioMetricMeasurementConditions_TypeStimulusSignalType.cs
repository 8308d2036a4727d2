using System.Xml.Serialization;

namespace HIMSA.AudioSession.Format502
{
    /// <summary>
    /// Signal type of an audiogram's stimulus or masker in HIMSA's audiogram format 502.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
    public enum AudioMetricMeasurementConditions_TypeStimulusSignalType
    {
        NoSignalApplied,
    }
}
