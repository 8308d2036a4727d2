namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// How a tone is presented: pulsed, stepped or continuous. The members are declared in
    /// ascending order of their numbers (as unsigned), each number's main name placed where
    /// Enum.ToString looks first, so ToString gives the main name whatever name a value was set
    /// under.
    /// </summary>
    public enum PulseType
    {
        Pulsed = 0,
        StairCase = 1,
        Continuous = 2,
        Separate = Continuous,
        Left = Continuous,
    }
}
