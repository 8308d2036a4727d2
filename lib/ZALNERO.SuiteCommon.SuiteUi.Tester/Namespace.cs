namespace ZALNERO.SuiteCommon.SuiteUi.Tester
{
}
