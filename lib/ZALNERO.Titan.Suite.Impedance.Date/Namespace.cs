namespace ZALNERO.Titan.Suite.Impedance.Date
{
}
