namespace ZALNERO.Titan.Suite.Impedance.Settings.SettingsLogic
{
}
