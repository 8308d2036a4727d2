namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.Eabr.Eabr
{
}
