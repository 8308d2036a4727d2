using System.Xml.Serialization;

namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// A measured tympanogram curve: its points and their units.
    /// </summary>
    public class AdmittanceCurve_TypeMeasured
    {
        [XmlElement("MeasuredAdmittancePoint")]
        public AdmittanceValuePointMeasured_Type[] MeasuredAdmittancePoints { get; set; }

        public AdmittanceUnitMeasured_Type MeasuredAdmittanceUnit { get; set; }
    }
}
