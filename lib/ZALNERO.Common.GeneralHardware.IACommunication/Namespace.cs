namespace ZALNERO.Common.GeneralHardware.IACommunication
{
}
