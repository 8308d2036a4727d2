namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData.Comparers
{
}
