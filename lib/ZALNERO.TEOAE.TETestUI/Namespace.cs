namespace ZALNERO.TEOAE.TETestUI
{
}
