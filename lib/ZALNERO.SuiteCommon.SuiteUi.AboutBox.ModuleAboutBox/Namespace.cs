namespace ZALNERO.SuiteCommon.SuiteUi.AboutBox.ModuleAboutBox
{
}
