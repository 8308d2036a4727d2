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
        /// <summary>The fastest speed (the same as FASTEST).</summary>
        FastestSpeed = FASTEST,

        /// <summary>The fast speed (the same as FAST).</summary>
        FastSpeed = FAST,

        /// <summary>The slow speed (the same as SLOW).</summary>
        SlowSpeed = SLOW,

        /// <summary>The slowest speed.</summary>
        SlowestSpeed,

        /// <summary>A very fast speed.</summary>
        VeryFast,

        /// <summary>No speed limit: the pressure changes as the ear allows.</summary>
        Eternity,

        /// <summary>The same as <see cref="FAST"/>.</summary>
        Fast = FAST,

        /// <summary>The same as <see cref="SLOW"/>.</summary>
        Slow = SLOW
    }
}
