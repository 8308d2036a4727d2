namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.EventArguments
{
}
