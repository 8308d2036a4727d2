using System;

namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// The status word a DP test ends with: bits for completed, interrupted, passed, referred and
    /// error. The measurements cast the instrument's word to this type, and the modules cast it on
    /// to their own test status, so the bit values are the instrument's.
    /// </summary>
    [Flags]
    public enum TestStatusType
    {
        /// <summary>No status.</summary>
        None = 0,

        /// <summary>The test ran to its end.</summary>
        Complete = 0x0001,

        /// <summary>The test was interrupted.</summary>
        Abort = 0x0002,

        /// <summary>The test passed.</summary>
        ResultPass = 0x0004,

        /// <summary>The test referred.</summary>
        ResultRefer = 0x0008,

        /// <summary>The test ended on an error.</summary>
        Error = 0x0010,
    }
}
