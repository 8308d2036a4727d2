namespace ZALNERO.SuiteCommon.SuiteUi.Dialogs
{
}
