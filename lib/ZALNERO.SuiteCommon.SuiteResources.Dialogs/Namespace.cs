namespace ZALNERO.SuiteCommon.SuiteResources.Dialogs
{
}
