namespace ZALNERO.Common.Enums
{
}
