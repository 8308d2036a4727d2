namespace ZALNERO.SuiteCommon.SuiteLogic.Communication
{
}
