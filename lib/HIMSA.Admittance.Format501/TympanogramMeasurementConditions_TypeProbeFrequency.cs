using System.Xml.Serialization;

namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// The probe tone of a tympanogram; Item holds the frequency in Hz.
    /// </summary>
    public class TympanogramMeasurementConditions_TypeProbeFrequency
    {
        [XmlElement("Frequency", typeof(int))]
        public object Item { get; set; }
    }
}
