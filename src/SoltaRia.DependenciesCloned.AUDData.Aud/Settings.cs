/*
 * Binds the Settings element, the step from Session down to MetaData.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "Settings", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class Settings
    {
        [XmlElement(ElementName = "MetaData", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public MetaData MetaData { get; set; }
    }
}
