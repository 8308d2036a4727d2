namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// How sensitive the reflex detection is before a reflex test stops; the wideband reflex test names
    /// its three stop choices (fixed level, ABR level, masking level) after them. The members are
    /// declared in ascending order of their numbers (as unsigned), each number's main name placed where
    /// Enum.ToString looks first, so ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum TestStopCriteria
    {
        None = 0,
        EndAtMasking = VerySensitive,
        XdB = VerySensitive,
        VerySensitive = 1,
        TestEndedAtABR = Sensitive,
        Sensitive = 2,
        Low = Sensitive,
        Default = Normal,
        Normal = 3,
        FixedLevel = Normal,
        BOX = Normal,
        THREE_REFLEX_MAX = Normal,
        RunAvgAndSigLevel = Normal,
        Manual = Normal,
        MarkerAndStabLight = Normal,
        Robust = 4,
        VeryLow = Robust,
    }
}
