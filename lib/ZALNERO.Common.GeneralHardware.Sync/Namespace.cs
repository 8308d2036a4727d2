namespace ZALNERO.Common.GeneralHardware.Sync
{
}
