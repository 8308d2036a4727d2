namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Sessions
{
}
