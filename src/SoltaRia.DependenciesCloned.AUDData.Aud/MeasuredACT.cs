/*
 * Binds the measured ACT result for one ear: a false-reply count and the sequence of data points.
 * Each point carries a normalized contrast level and a status.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    using SoltaRia.DependenciesCloned.AUDData.Common;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// One measured point. The 0 to 100 contrast range in its summary is not checked when
    /// deserializing.
    /// </summary>
    [XmlRoot(ElementName = "DataPoint", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class DataPoint
    {
        /// <summary>
        /// Relative contrast level in percent (unitless). From 0% to 100%
        /// </summary>
        [XmlElement(ElementName = "NormalizedContrastLevel", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public int NormalizedContrastLevel { get; set; }

        ///<summary>
        /// Indicates if the datapoint level is a measured value
        /// </summary>
        [XmlElement(ElementName = "Status", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public ActThresholdStatus Status { get; set; }
    }

    [XmlRoot(ElementName = "ACT", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class MeasuredACT
    {
        [XmlElement(ElementName = "Earside", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public ActEarSide Earside { get; set; }

        [XmlElement(ElementName = "FalseReplyCount", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public int FalseReplyCount { get; set; }

        /// <summary>
        /// XmlElement on a list maps repeated DataPoint elements placed directly under ACT, with no
        /// wrapper element, in document order.
        /// </summary>
        [XmlElement(ElementName = "DataPoint", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
        public List<DataPoint> DataPoint { get; set; }
    }
}
