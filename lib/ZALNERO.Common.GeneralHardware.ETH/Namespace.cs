namespace ZALNERO.Common.GeneralHardware.ETH
{
}
