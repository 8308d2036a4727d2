namespace ZALNERO.SuiteCommon.SuiteResources.Dialogs.ConnectToServer
{
}
