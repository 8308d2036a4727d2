namespace ZALNERO.Titan.Suite.Impedance.ImpTestEnums
{
}
