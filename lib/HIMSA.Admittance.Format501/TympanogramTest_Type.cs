using System.Xml.Serialization;

namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// One tympanogram: conditions, curve, gradient, canal volume, peak pressure (daPa) and peak
    /// admittance.
    /// </summary>
    public class TympanogramTest_Type
    {
        public TympanogramMeasurementConditions_Type MeasurementCondition { get; set; }

        public AdmittanceCurve_Type AdmittanceCurve { get; set; }

        public Gradient_Type Gradient { get; set; }

        public Admittance_Type CanalVolume { get; set; }

        public int Pressure { get; set; }

        /// <summary>
        /// Whether Pressure is written.
        /// </summary>
        [XmlIgnore]
        public bool PressureSpecified { get; set; }

        public Admittance_Type MaximumAdmittance { get; set; }
    }
}
