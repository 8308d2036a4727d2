namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Database
{
}
