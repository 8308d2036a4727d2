namespace ZALNERO.Titan.Suite.Impedance.VisualReportEditor
{
}
