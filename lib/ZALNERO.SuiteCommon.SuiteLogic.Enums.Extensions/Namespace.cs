namespace ZALNERO.SuiteCommon.SuiteLogic.Enums.Extensions
{
}
