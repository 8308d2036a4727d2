namespace ZALNERO.Titan.Suite.Impedance.TestUI
{
}
