namespace ZALNERO.Common.UsbCommunication
{
}
