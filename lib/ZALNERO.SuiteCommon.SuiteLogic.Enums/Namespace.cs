namespace ZALNERO.SuiteCommon.SuiteLogic.Enums
{
}
