namespace ZALNERO.TEOAE.TELogic.Protocol2.Commands
{
}
