namespace ZALNERO.Common.GeneralHardware.WarmThreadMeasurement
{
}
