namespace ZALNERO.SuiteCommon.SuiteUi.Monitors
{
}
