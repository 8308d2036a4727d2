namespace ZALNERO.Titan.Suite.Impedance.Controls
{
}
