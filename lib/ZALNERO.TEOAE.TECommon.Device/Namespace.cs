namespace ZALNERO.TEOAE.TECommon.Device
{
}
