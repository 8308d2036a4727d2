namespace ZALNERO.TEOAE.TELogic.Protocol2
{
}
