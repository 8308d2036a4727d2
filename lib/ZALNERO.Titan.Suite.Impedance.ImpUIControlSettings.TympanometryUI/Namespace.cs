namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.TympanometryUI
{
}
