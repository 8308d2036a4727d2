using System;

namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// The criteria a DP test point failed. The measurement combines several with |= (from the
    /// bits of the instrument's point result), so each criterion is its own bit and None is 0.
    /// </summary>
    [Flags]
    public enum DPCriteria
    {
        /// <summary>No criterion failed.</summary>
        None = 0,

        /// <summary>The signal-to-noise ratio was not reached.</summary>
        Snr = 0x01,

        /// <summary>The standard deviation criterion was not met.</summary>
        Sd = 0x02,

        /// <summary>The residual noise level was not reached.</summary>
        Rnl = 0x04,

        /// <summary>The DP level was below its noise limit.</summary>
        Nl = 0x08,

        /// <summary>The noise level was too high (stored test points).</summary>
        NoiseLevel = 0x10,

        /// <summary>The DP was not aligned with its expected frequency (stored test points).</summary>
        DpAlignment = 0x20,

        /// <summary>The response was not repeatable (stored test points).</summary>
        Repeatable = 0x40,

        /// <summary>No response (stored test points).</summary>
        Response = 0x80,
    }
}
