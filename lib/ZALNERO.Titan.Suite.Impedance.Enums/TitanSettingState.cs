namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// How a protocol's tests are run: automatically, manually or either (All).
    /// </summary>
    public enum TitanSettingState
    {
        All = 0,
        Automatic = 1,
        AdvancedSettings = Automatic,
        Manual = 2,
    }
}
