namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// The condition a threshold was measured in: unaided, aided, or with a click masking noise.
    /// The members are declared in ascending order of their numbers (as unsigned), each number's
    /// main name placed where Enum.ToString looks first, so ToString gives the main name whatever
    /// name a value was set under.
    /// </summary>
    public enum THCondidtion
    {
        Normal = Unaided,
        Unaided = 0,
        Aided = 1,
        ClickMutesBehindEar = 2,
        ClickMutesInCanal = 3,
        NA = None,
        None = -1,
        NULL = None,
        NotSet = None,
    }
}
