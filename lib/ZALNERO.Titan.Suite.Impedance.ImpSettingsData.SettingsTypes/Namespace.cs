namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData.SettingsTypes
{
}
