namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// When a reflex measurement stops: after a fixed number of stimuli (the level and duration set) or
    /// automatically when a reflex is found. The members are declared in ascending order of their
    /// numbers (as unsigned), each number's main name placed where Enum.ToString looks first, so
    /// ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum StopCriteria
    {
        FixedNumberOfReflexes = MaxNumberOfStimuli,
        LevelAndDuration = MaxNumberOfStimuli,
        TestStopCriteriaManual = MaxNumberOfStimuli,
        MaxNumberOfStimuli = 0,
        Reflex = AutoStop,
        AutoStop = 1,
        ReflexCriteriaAndPass = AutoStop,
        ReflexFound = AutoStop,
    }
}
