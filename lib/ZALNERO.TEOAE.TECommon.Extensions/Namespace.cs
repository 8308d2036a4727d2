namespace ZALNERO.TEOAE.TECommon.Extensions
{
}
