using System.Xml.Serialization;

namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// An admittance value; Item holds the measured form.
    /// </summary>
    public class AdmittanceValue_Type
    {
        [XmlElement("Measured", typeof(AdmittanceValueMeasured_Type))]
        public object Item { get; set; }
    }
}
