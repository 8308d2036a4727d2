namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Plot
{
}
