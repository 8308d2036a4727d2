namespace ZALNERO.Common.GeneralHardware.TemperatureSensor
{
}
