namespace ZALNERO.Titan.Suite.Impedance.Logic
{
}
