namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Enum
{
}
