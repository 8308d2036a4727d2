namespace ZALNERO.SuiteCommon.SuiteLogic.SuiteLogs
{
}
