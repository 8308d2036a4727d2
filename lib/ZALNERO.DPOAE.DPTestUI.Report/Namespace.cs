namespace ZALNERO.DPOAE.DPTestUI.Report
{
}
