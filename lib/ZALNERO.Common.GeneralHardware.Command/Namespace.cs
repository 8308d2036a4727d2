namespace ZALNERO.Common.GeneralHardware.Command
{
}
