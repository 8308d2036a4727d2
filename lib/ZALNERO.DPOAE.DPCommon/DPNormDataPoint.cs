using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The percentiles of the DP level at one F2 frequency.
    /// </summary>
    public class DPNormDataPoint
    {
        public DPNormDataPoint()
        {
            Values = new List<DPNormDataValue>();
        }

        /// <summary>
        /// F2 in Hz.
        /// </summary>
        [XmlAttribute]
        public int Frequency { get; set; }

        [XmlElement("Value")]
        public List<DPNormDataValue> Values { get; set; }
    }
}
