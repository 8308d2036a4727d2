namespace ZALNERO.Common.GeneralHardware.DataLogging
{
}
