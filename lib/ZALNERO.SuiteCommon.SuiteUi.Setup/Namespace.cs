namespace ZALNERO.SuiteCommon.SuiteUi.Setup
{
}
