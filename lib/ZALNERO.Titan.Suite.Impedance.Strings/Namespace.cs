namespace ZALNERO.Titan.Suite.Impedance.Strings
{
}
