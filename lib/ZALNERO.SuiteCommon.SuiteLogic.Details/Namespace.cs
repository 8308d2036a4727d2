namespace ZALNERO.SuiteCommon.SuiteLogic.Details
{
}
