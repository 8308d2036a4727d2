namespace ZALNERO.SuiteCommon.SuiteLogic.SuiteDialogs
{
}
