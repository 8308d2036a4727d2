namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.SettingsDlg
{
}
