namespace ZALNERO.Common.GeneralHardware.Measurement
{
}
