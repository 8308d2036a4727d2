namespace ZALNERO.Common.GeneralHardware.Trigger
{
}
