namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// A measured single admittance (such as canal volume or peak admittance) with its units.
    /// </summary>
    public class Admittance_TypeMeasured
    {
        public AdmittanceValueMeasured_Type AdmittancePointMeasured { get; set; }

        public AdmittanceUnitMeasured_Type AdmittanceUnitMeasured { get; set; }
    }
}
