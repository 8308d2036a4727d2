using System.Xml.Serialization;

namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// A single admittance; Item holds the measured form.
    /// </summary>
    public class Admittance_Type
    {
        [XmlElement("Measured", typeof(Admittance_TypeMeasured))]
        public object Item { get; set; }
    }
}
