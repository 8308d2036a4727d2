namespace ZALNERO.Common.Logging
{
}
