namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How the probe tone frequency is swept.
    /// </summary>
    public enum SweepType
    {
        /// <summary>Linear.</summary>
        Linear,

        /// <summary>Octave.</summary>
        Octave
    }
}
