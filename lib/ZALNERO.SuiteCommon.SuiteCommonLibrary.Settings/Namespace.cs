namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Settings
{
}
