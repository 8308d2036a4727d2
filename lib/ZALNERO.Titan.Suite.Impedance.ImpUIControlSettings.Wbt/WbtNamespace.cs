namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.Wbt
{
}
