namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic.Graphs
{
}
