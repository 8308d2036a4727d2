namespace ZALNERO.Common.ModuleControlInterface.Auxiliary
{
}
