namespace ZALNERO.TEOAE.UI.TETestUI.Summary
{
}
