namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// How the probe state is checked.
    /// </summary>
    public enum ProbeStatusType
    {
        /// <summary>Chirp.</summary>
        Chirp,

        /// <summary>Normal.</summary>
        Normal,

        /// <summary>Regular.</summary>
        Regular,

        /// <summary>Dp.</summary>
        DP,

        /// <summary>Listen.</summary>
        Listen
    }
}
