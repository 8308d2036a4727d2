namespace ZALNERO.TEOAE.TECommon.EP5
{
}
