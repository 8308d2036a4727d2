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
        Unknown = Undefined,
        None = Undefined,
        Undefined = 0,
        NewBorn = Newborns,
        Infant = Newborns,
        Age_0M_1M = Newborns,
        CHILD_YOUNG = Newborns,
        Newborns = 1,
        ageCategory060Months = Newborns,
        oneToTwo = Newborns,
        MonthsTo2Months = _1_2_Month_To_2_months,
        YoungChild = _1_2_Month_To_2_months,
        _1_2_Month_To_2_months = 2,
        Neonate = _1_2_Month_To_2_months,
        Early = _1_2_Month_To_2_months,
        CHILD = _1_2_Month_To_2_months,
        ageCategory6MonthsTo2Years5Months = _1_2_Month_To_2_months,
        twoToThree = _1_2_Month_To_2_months,
        _2_Months_To_6_months = 3,
        MonthsTo6Months = _2_Months_To_6_months,
        OlderChild = _2_Months_To_6_months,
        YoungInfant = _2_Months_To_6_months,
        Plus = _2_Months_To_6_months,
        CHILD_OLD = _2_Months_To_6_months,
        ageCategory2YearsTo4Years11Months = _2_Months_To_6_months,
        threeToFour = _2_Months_To_6_months,
        MonthsTo3Years = _6_months_To_3_years,
        Child = _6_months_To_3_years,
        _6_months_To_3_years = 4,
        YearsTo11Years = _3_To_11_years,
        _3_To_11_years = 5,
        School = _3_To_11_years,
        YearsTo16Years = _11_To_16years,
        _11_To_16years = 6,
        Senior = _11_To_16years,
        Adult = Adults,
        Adults = 7,
        YoungAdult = Adults,
        Combined_18Months_21Years = Adults,
    }
}
