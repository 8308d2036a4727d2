namespace ZALNERO.Common.GeneralHardware.Auxiliary.DataObjects
{
}
