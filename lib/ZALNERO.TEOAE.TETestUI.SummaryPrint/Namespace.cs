namespace ZALNERO.TEOAE.TETestUI.SummaryPrint
{
}
