using System.Xml.Serialization;

namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// The units of an admittance value; Item holds the measured form.
    /// </summary>
    public class AdmittanceUnit_Type
    {
        [XmlElement("Measured", typeof(AdmittanceUnitMeasured_Type))]
        public object Item { get; set; }
    }
}
