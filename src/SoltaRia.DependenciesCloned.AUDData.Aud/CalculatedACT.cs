/*
 * Binds the calculated ACT result: ear side, an integer Hughson-Westlake threshold and a decimal
 * calculated value.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    using SoltaRia.DependenciesCloned.AUDData.Common;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "ACT", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class CalculatedACT
    {
        [XmlElement(ElementName = "Earside", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public ActEarSide Earside { get; set; }

        /// <summary>
        /// Value types cannot be null, so a missing element deserializes as 0 here and in
        /// CalculatedACTValue.
        /// </summary>
        [XmlElement(ElementName = "HughsonWestlakeThreshold", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public int HughsonWestlakeThreshold { get; set; }

        [XmlElement(ElementName = "CalculatedACTValue", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public decimal CalculatedACTValue { get; set; }
    }
}
