namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// The units of a measured value's G and B parts.
    /// </summary>
    public class AdmittanceUnitMeasured_Type
    {
        public Unit_Type GUnit { get; set; }

        public Unit_Type BUnit { get; set; }
    }
}
