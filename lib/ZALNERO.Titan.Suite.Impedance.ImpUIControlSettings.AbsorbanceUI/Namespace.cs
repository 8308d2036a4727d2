namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.AbsorbanceUI
{
}
