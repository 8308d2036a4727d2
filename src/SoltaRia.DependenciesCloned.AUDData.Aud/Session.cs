/*
 * Binds the Session element, the step from SaData down to Settings.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "Session", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class Session
    {
        [XmlElement(ElementName = "Settings", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public Settings Settings { get; set; }
    }
}
