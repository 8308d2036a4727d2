namespace ZALNERO.Common.GeneralHardware.Interfaces
{
}
