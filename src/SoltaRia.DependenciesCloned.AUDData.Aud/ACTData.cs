/*
 * XML binding for the RecordedData root. It holds a raw Settings string and the Measured and
 * Calculated ACT subtrees, all read by XmlSerializer in one shared uuid namespace.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "RecordedData", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class ACTData
    {
        [XmlElement(ElementName = "Settings", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public string Settings { get; set; }

        [XmlElement(ElementName = "Measured", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public Measured Measured { get; set; }

        [XmlElement(ElementName = "Calculated", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public Calculated Calculated { get; set; }

        /// <summary>
        /// Binds a plain attribute named xmlns, so any value found there is kept as text.
        /// </summary>
        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }
    }
}
