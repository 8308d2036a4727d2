namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The pump speeds of a tympanometry.
    /// </summary>
    public enum TympPumpSpeed
    {
        /// <summary>FAST.</summary>
        FAST,

        /// <summary>FASTEST.</summary>
        FASTEST,

        /// <summary>Fast.</summary>
        Fast,

        /// <summary>Low Not Verified.</summary>
        LowNotVerified,

        /// <summary>Normal.</summary>
        Normal,

        /// <summary>Normal75.</summary>
        Normal75,

        /// <summary>Pps200.</summary>
        Pps200,

        /// <summary>SLOW.</summary>
        SLOW,

        /// <summary>Slow.</summary>
        Slow
    }
}
