namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Native
{
}
