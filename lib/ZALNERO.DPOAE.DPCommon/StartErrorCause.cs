namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Why a DP test could not start: a stimulus level above what the instrument can give at a
    /// frequency (also Levels, MaximalsExceeded).
    /// </summary>
    public enum StartErrorCause
    {
        None = 0,
        Levels = InsufficientHardware,
        InsufficientHardware = 1,
        MaximalsExceeded = InsufficientHardware,
    }
}
