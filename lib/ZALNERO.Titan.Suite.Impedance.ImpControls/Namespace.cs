namespace ZALNERO.Titan.Suite.Impedance.ImpControls
{
}
