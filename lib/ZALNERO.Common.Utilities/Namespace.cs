namespace ZALNERO.Common.Utilities
{
}
