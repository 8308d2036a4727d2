namespace ZALNERO.TEOAE.TECommon.ExtesionMethods
{
}
