namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The term a tympanogram is shown in: compliance (ml) or admittance (mmho). The members are
    /// declared in ascending order of their numbers (as unsigned), each number's main name placed where
    /// Enum.ToString looks first, so ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum TympViewTerm
    {
        AdmittanceStatic = Compliance,
        HPA = Compliance,
        Middle = Compliance,
        Compliance = 0,
        Ml = Compliance,
        SPL = Compliance,
        Admittance = 1,
        Real = Admittance,
    }
}
