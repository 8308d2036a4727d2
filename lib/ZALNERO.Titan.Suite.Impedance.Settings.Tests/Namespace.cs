namespace ZALNERO.Titan.Suite.Impedance.Settings.Tests
{
}
