namespace ZALNERO.DPOAE.DPTestUI.Graphs
{
}
