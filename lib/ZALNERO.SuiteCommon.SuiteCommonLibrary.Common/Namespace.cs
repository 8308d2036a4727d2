namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Common
{
}
