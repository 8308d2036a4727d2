namespace ZALNERO.SuiteCommon.SuiteUi.Enums
{
}
