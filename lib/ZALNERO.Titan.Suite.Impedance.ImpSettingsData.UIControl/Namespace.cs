namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData.UIControl
{
}
