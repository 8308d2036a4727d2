namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic.Interfaces
{
}
