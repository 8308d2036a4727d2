using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The norm data of one group of normal ears.
    /// </summary>
    public class DPNormDataCategory
    {
        public DPNormDataCategory()
        {
            Points = new List<DPNormDataPoint>();
        }

        [XmlAttribute]
        public NormCategory Category { get; set; }

        [XmlElement("Point")]
        public List<DPNormDataPoint> Points { get; set; }
    }
}
