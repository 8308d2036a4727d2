namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// A measured admittance value: conductance G and susceptance B.
    /// </summary>
    public class AdmittanceValueMeasured_Type
    {
        public decimal G { get; set; }

        public decimal B { get; set; }
    }
}
