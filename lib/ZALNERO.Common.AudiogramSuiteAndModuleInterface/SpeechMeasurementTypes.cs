namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// What a speech measurement measures. The members are declared in ascending order of their
    /// numbers (as unsigned), each number's main name placed where Enum.ToString looks first, so
    /// ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum SpeechMeasurementTypes
    {
        Standard = Srt,
        Srt = 0,
        Speech = 3,
        None = -1,
        NA = None,
        NotSet = None,
        NotDefined = None,
    }
}
