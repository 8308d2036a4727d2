namespace ZALNERO.Titan.Suite.Impedance.WBT.StimProvider
{
}
