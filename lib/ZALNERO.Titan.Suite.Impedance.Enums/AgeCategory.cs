namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The wideband age groups the norm data, predictors and tympanogram views are kept by: newborns
    /// (first 15 days), half a month to 2 months, 2 to 6 months, 6 months to 3 years, 3 to 11 years, 11
    /// to 16 years and adults. The parts name the groups under several names; the first three groups
    /// are the infant groups (Infant, YoungChild, OlderChild), the adult group is also the default of
    /// the wideband tests (YoungAdult, Combined_18Months_21Years). The members are declared in
    /// ascending order of their numbers (as unsigned), each number's main name placed where
    /// Enum.ToString looks first, so ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum AgeCategory
    {
        NotDefined = Undefined,
        Unspecified = Undefined,
        Undefined = 0,
        Unknown = Undefined,
        NewBorn = Newborns,
        Newborns = 1,
        Infant = Newborns,
        Age_0M_1M = Newborns,
        _1_2_Month_To_2_months = 2,
        MonthsTo2Months = _1_2_Month_To_2_months,
        YoungChild = _1_2_Month_To_2_months,
        _2_Months_To_6_months = 3,
        MonthsTo6Months = _2_Months_To_6_months,
        OlderChild = _2_Months_To_6_months,
        _6_months_To_3_years = 4,
        MonthsTo3Years = _6_months_To_3_years,
        YearsTo11Years = _3_To_11_years,
        _3_To_11_years = 5,
        _11_To_16years = 6,
        YearsTo16Years = _11_To_16years,
        Adults = 7,
        Adult = Adults,
        YoungAdult = Adults,
        Combined_18Months_21Years = Adults,
    }
}
