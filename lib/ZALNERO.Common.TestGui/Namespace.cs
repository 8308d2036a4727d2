namespace ZALNERO.Common.TestGui
{
}
