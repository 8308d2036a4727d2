/*
 * Binds the device description found under MetaData in the SaData tree. Every field is a plain
 * string, including the version numbers and both calibration dates, so XmlSerializer never parses
 * or checks them. An element that is absent leaves its property null.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "Hardware", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class Hardware
    {
        [XmlElement(ElementName = "Name", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public string Name { get; set; }

        [XmlElement(ElementName = "UniqueId", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public string UniqueId { get; set; }

        [XmlElement(ElementName = "FirmwareVersion", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public string FirmwareVersion { get; set; }

        [XmlElement(ElementName = "HardwareVersion", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public string HardwareVersion { get; set; }

        [XmlElement(ElementName = "SerialNumber", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public string SerialNumber { get; set; }

        [XmlElement(ElementName = "CalibrationContact", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public string CalibrationContact { get; set; }

        /// <summary>
        /// Kept as text, so any date format loads without error, and callers must parse it
        /// themselves before comparing or doing date arithmetic.
        /// </summary>
        [XmlElement(ElementName = "LastCalibrationDate", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public string LastCalibrationDate { get; set; }

        [XmlElement(ElementName = "NextCalibrationDate", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public string NextCalibrationDate { get; set; }
    }
}
