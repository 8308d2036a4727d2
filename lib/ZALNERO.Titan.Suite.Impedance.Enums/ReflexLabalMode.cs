namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The label a reflex line carries: reflex found or not.
    /// </summary>
    public enum ReflexLabalMode
    {
        NOREFLEX = 0,
        REFLEX = 1,
    }
}
