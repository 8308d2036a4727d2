namespace ZALNERO.Titan.Suite.Impedance.ImpTestRules
{
}
