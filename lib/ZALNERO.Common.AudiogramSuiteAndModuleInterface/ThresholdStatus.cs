namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// The listener's answer at a threshold point. The members are declared in ascending order of
    /// their numbers (as unsigned), each number's main name placed where Enum.ToString looks first,
    /// so ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum ThresholdStatus
    {
        Response = Heard,
        Normal = Heard,
        Heard = 0,
        NoResponse = 1,
        WithWHL = 4,
        WithAHL = 5,
        NotDone = 7,
        AllOut = 8,
        LoudnessDiscomfort = 9,
        Undefined = -1,
        NotSet = Undefined,
        NotDefined = Undefined,
        NotRequested = Undefined,
    }
}
