namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of a light.
    /// </summary>
    public enum LedState
    {
        /// <summary>Flashing.</summary>
        Flashing,

        /// <summary>Off.</summary>
        Off,

        /// <summary>On.</summary>
        On
    }
}
