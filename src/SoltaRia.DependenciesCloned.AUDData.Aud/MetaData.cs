/*
 * Binds MetaData, the step between Settings and the Hardware description.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "MetaData", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class MetaData
    {
        [XmlElement(ElementName = "Hardware", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public Hardware Hardware { get; set; }
    }
}
