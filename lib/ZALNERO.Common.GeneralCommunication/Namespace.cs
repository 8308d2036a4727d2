namespace ZALNERO.Common.GeneralCommunication
{
}
