namespace ZALNERO.SuiteCommon.SuiteUi.DeActivate
{
}
