namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Whether a found wideband reflex is confirmed, and at which level.
    /// </summary>
    public enum Confirmation
    {
        None = 0,
        AtSameLevel = 1,
        AtNextLevel = 2,
    }
}
