/*
 * Binds the Calculated element, which wraps a single calculated ACT result under RecordedData.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "Calculated", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class Calculated
    {
        [XmlElement(ElementName = "ACT", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public CalculatedACT ACT { get; set; }
    }
}
