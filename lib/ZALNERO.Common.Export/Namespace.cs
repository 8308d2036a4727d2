namespace ZALNERO.Common.Export
{
}
