namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The state a settings dialog is opened in.
    /// </summary>
    public enum TitanSetupState
    {
        New = 0,
        ReadOnly = 1,
        HW_SETUP_UNIQUE = 2,
        Edit = 3,
        PROTOCOL = Edit,
        SESSION = Edit,
        TEST = Edit,
    }
}
