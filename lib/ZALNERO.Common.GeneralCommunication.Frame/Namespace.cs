namespace ZALNERO.Common.GeneralCommunication.Frame
{
}
