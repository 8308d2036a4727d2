namespace ZALNERO.SuiteCommon.PrintElements
{
}
