namespace Titan.Suite.Impedance.CustomControls
{
}
