namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The label a reflex line carries: reflex found (the cell marked in the pass colour) or not,
    /// none yet (a line started or cleared), or detected (a cell of a row whose threshold mark was
    /// moved or taken off, and a wideband reflex found).
    /// </summary>
    public enum ReflexLabalMode
    {
        NoReflex = NOREFLEX,
        NOREFLEX = 0,
        Not_Detected = NOREFLEX,
        Reflex = REFLEX,
        REFLEX = 1,
        Pass = REFLEX,
        None = 2,
        Start = None,
        Detected = 3,
    }
}
