namespace ZALNERO.Common.PrintReport
{
}
