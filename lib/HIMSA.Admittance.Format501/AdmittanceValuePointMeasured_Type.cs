namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// One measured tympanogram point: conductance G and susceptance B at a pressure in daPa.
    /// </summary>
    public class AdmittanceValuePointMeasured_Type
    {
        public decimal G { get; set; }

        public decimal B { get; set; }

        public int Pressure { get; set; }
    }
}
