namespace ZALNERO.SuiteCommon.SuiteUi.Extensions
{
}
