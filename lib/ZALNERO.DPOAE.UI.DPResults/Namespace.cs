namespace ZALNERO.DPOAE.UI.DPResults
{
}
