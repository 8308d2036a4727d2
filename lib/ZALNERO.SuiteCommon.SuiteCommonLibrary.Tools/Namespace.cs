namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Tools
{
}
