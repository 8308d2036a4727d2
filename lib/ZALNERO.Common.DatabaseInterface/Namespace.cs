namespace ZALNERO.Common.DatabaseInterface
{
}
