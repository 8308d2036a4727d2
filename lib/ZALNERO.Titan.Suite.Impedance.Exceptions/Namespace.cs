namespace ZALNERO.Titan.Suite.Impedance.Exceptions
{
}
