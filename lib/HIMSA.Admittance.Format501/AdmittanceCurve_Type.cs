using System.Xml.Serialization;

namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// A tympanogram curve; Item holds the measured form.
    /// </summary>
    public class AdmittanceCurve_Type
    {
        [XmlElement("Measured", typeof(AdmittanceCurve_TypeMeasured))]
        public object Item { get; set; }
    }
}
