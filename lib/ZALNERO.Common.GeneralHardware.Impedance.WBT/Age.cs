namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The age groups of wideband norms.
    /// </summary>
    public enum Age
    {
        /// <summary>Adult.</summary>
        Adult,

        /// <summary>Child.</summary>
        Child,

        /// <summary>Young.</summary>
        Young,

        /// <summary>Code0.</summary>
        Code0,

        /// <summary>Code1.</summary>
        Code1,

        /// <summary>Infant.</summary>
        Infant
    }
}
