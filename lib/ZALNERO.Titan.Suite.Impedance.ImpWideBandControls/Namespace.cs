namespace ZALNERO.Titan.Suite.Impedance.ImpWideBandControls
{
}
