namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How the gradient of a tympanogram is shown.
    /// </summary>
    public enum TympGradientDisplay : byte
    {
        /// <summary>Not shown.</summary>
        OFF,

        /// <summary>Shown.</summary>
        ON,

        /// <summary>Shown and printed.</summary>
        ON_Print,

        /// <summary>SDC.</summary>
        SDC
    }
}
