namespace ZALNERO.Titan.Suite.Impedance.Calculations
{
}
