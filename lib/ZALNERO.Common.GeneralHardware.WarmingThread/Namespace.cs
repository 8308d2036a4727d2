namespace ZALNERO.Common.GeneralHardware.WarmingThread
{
}
