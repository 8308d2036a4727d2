namespace ZALNERO.Common.HardwareTools.AccessoryHardware
{
}
