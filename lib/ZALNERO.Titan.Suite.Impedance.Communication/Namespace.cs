namespace ZALNERO.Titan.Suite.Impedance.Communication
{
}
