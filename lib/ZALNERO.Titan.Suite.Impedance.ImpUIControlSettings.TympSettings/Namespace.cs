namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.TympSettings
{
}
