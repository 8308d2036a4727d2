namespace ZALNERO.Common.StandardCommunication.DGMCommand
{
}
