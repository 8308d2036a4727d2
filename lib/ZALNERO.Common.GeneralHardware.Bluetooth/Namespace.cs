namespace ZALNERO.Common.GeneralHardware.Bluetooth
{
}
