namespace ZALNERO.Common.ProtocolModel
{
}
