namespace ZALNERO.SuiteCommon.SuiteUi.Model
{
}
