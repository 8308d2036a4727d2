namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsUI
{
}
