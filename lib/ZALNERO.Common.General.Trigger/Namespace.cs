namespace ZALNERO.Common.General.Trigger
{
}
