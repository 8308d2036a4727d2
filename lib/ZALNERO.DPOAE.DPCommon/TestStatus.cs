using System;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The state of a DPOAE test. The end states are the bits of the status word the instrument
    /// reports when a test ends (completed, interrupted by the user, passed, referred, error), so
    /// a reported word is cast to this type and tested bit by bit; Measuring (also RunningTest) is
    /// the module's own state while the instrument measures. Of the two names of one number the
    /// main one is declared last, where ToString of a flags type looks.
    /// </summary>
    [Flags]
    public enum TestStatus
    {
        None = 0,
        Complete = 0x0001,
        Abort = 0x0002,
        ResultPass = 0x0004,
        ResultRefer = 0x0008,
        Error = 0x0010,
        RunningTest = Measuring,
        Measuring = 0x0100,
    }
}
