namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// The criteria a DP point is judged by.
    /// </summary>
    public enum DPCriteria
    {
        /// <summary>Dp Alignment.</summary>
        DpAlignment,

        /// <summary>Nl.</summary>
        Nl,

        /// <summary>Noise Level.</summary>
        NoiseLevel,

        /// <summary>None.</summary>
        None,

        /// <summary>Repeatable.</summary>
        Repeatable,

        /// <summary>Response.</summary>
        Response,

        /// <summary>Rnl.</summary>
        Rnl,

        /// <summary>Sd.</summary>
        Sd,

        /// <summary>Snr.</summary>
        Snr
    }
}
