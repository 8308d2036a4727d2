namespace ZALNERO.Common.ImpCommon
{
}
