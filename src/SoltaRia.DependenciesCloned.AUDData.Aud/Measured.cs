/*
 * Binds the Measured element, which wraps a single measured ACT result under RecordedData.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "Measured", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class Measured
    {
        [XmlElement(ElementName = "ACT", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public MeasuredACT ACT { get; set; }
    }
}
