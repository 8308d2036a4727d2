namespace ZALNERO.Common.PrintCommon
{
}
