namespace ZALNERO.Common.GeneralHardware.ETH.IEEE1451.Recievers
{
}
