namespace ZALNERO.Titan.Suite.Impedance.ImpTestView
{
}
