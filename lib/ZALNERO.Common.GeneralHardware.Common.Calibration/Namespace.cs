namespace ZALNERO.Common.GeneralHardware.Common.Calibration
{
}
