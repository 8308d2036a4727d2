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
        Female = 2,
        FemaleAdult = Female,
        Newborn = 3,
        NewBorn = Newborn,
        Neonates = Newborn,
        FirstTest = 4,
        Secondtest = 5,
        FullSecondTest = 6
    }
}
