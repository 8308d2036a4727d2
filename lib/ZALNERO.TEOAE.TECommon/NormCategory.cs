namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The group of people a norm data line belongs to. The screens name the three groups of the
    /// norm data sheets (male, female and newborn) also as adults and neonates.
    /// </summary>
    public enum NormCategory
    {
        None = 0,
        NotSelected = None,
        Male = 1,
        MaleAdult = Male,
        FemaleAdult = Female,
        Female = 2,
        NewBorn = Newborn,
        Neonates = Newborn,
        Newborn = 3,
        FirstTest = 4,
        Secondtest = 5,
        FullSecondTest = 6
    }
}
