namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The pump speeds of a tympanometry.
    /// </summary>
    public enum TympPumpSpeed
    {

        /// <summary>The fast speed (the same as FAST).</summary>
        FastSpeed = FAST,

        /// <summary>FASTEST.</summary>
        FASTEST = 1,
        /// <summary>Low Not Verified.</summary>
        LowNotVerified = 2,

        /// <summary>Normal.</summary>
        Normal = 3,

        /// <summary>Normal75.</summary>
        Normal75 = 4,

        /// <summary>Pps200.</summary>
        Pps200 = 5,

        /// <summary>The slow speed (the same as SLOW).</summary>
        SlowSpeed = SLOW,
        /// <summary>The fastest speed (the same as FASTEST).</summary>
        FastestSpeed = FASTEST,
        /// <summary>FAST.</summary>
        FAST = 0,

        /// <summary>The same as <see cref="SLOW"/>.</summary>
        Slow = SLOW
    ,

        /// <summary>The slowest speed.</summary>
        SlowestSpeed = 7,

        /// <summary>A very fast speed.</summary>
        VeryFast = 8,

        /// <summary>No speed limit: the pressure changes as the ear allows.</summary>
        Eternity = 9,

        /// <summary>The same as <see cref="FAST"/>.</summary>
        Fast = FAST,

        /// <summary>SLOW.</summary>
        SLOW = 6}
}
