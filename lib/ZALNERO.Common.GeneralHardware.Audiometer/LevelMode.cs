namespace ZALNERO.Common.GeneralHardware.Audiometer
{
    /// <summary>
    /// The level mode a speech result was measured in. Stored by name; E, the only one the first
    /// commit names, is the default of results saved without one.
    /// </summary>
    public enum LevelMode
    {
        E,
    }
}
