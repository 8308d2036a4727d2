using System.Xml.Serialization;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// One percentile of the DP level at a frequency.
    /// </summary>
    public class DPNormDataValue
    {
        [XmlAttribute]
        public NormDataPercentile Percentile { get; set; }

        /// <summary>
        /// DP level in dB SPL.
        /// </summary>
        [XmlAttribute]
        public double Level { get; set; }
    }
}
