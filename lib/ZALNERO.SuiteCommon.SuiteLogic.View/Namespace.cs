namespace ZALNERO.SuiteCommon.SuiteLogic.View
{
}
