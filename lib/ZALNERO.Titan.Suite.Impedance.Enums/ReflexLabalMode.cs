namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The label a reflex line carries: reflex found or not, or none yet (a line started or cleared).
    /// </summary>
    public enum ReflexLabalMode
    {
        NoReflex = NOREFLEX,
        NOREFLEX = 0,
        Not_Detected = NOREFLEX,
        Reflex = REFLEX,
        REFLEX = 1,
        Detected = REFLEX,
        Pass = REFLEX,
        None = 2,
        Start = None,
    }
}
