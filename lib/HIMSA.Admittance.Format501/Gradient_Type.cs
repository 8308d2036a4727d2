namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// A tympanogram gradient: its value and unit.
    /// </summary>
    public class Gradient_Type
    {
        public AdmittanceValue_Type GradientValue { get; set; }

        public AdmittanceUnit_Type GradientUnit { get; set; }
    }
}
