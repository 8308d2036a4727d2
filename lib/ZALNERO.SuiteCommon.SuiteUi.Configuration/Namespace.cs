namespace ZALNERO.SuiteCommon.SuiteUi.Configuration
{
}
