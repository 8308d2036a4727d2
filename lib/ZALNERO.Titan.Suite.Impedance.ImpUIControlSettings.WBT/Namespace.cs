namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.WBT
{
}
