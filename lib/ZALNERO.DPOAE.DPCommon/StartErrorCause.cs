namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Why a DP test could not start: a stimulus level above what the instrument can give at a
    /// frequency (also Levels, MaximalsExceeded). The members are declared in ascending order of
    /// their numbers, each number's main name placed where Enum.ToString looks first.
    /// </summary>
    public enum StartErrorCause
    {
        None = 0,
        InsufficientHardware = 1,
        Levels = InsufficientHardware,
        MaximalsExceeded = InsufficientHardware,
    }
}
