namespace ZALNERO.Common.GeneralHardware.FittingRule
{
}
