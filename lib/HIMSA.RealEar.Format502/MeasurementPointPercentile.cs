using System.Xml.Serialization;

namespace HIMSA.RealEar.Format502
{
    /// <summary>
    /// Part of HIMSA's real-ear format 502 that the suite writes no data into.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class MeasurementPointPercentile
    {
    }
}
