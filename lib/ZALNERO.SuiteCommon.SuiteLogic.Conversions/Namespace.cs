namespace ZALNERO.SuiteCommon.SuiteLogic.Conversions
{
}
