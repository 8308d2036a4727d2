namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// What a tone measurement measures: hearing level, comfortable and discomfort levels, tone
    /// test, Weber or word recognition. The members are declared in ascending order of their
    /// numbers (as unsigned), each number's main name placed where Enum.ToString looks first, so
    /// ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum SubMeasurementTypes
    {
        Manual = HL,
        Default = HL,
        HL = 0,
        MCL = 1,
        UCL = 2,
        TT = 3,
        Weber = 4,
        WR = 5,
        None = -1,
        NULL = None,
        NotSet = None,
        NotDefined = None,
    }
}
