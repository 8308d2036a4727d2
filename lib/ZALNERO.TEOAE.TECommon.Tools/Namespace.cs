namespace ZALNERO.TEOAE.TECommon.Tools
{
}
