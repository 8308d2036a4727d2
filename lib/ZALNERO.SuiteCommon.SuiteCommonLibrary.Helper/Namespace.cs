namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Helper
{
}
