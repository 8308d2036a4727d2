namespace ZALNERO.SuiteCommon.SuiteUi.AboutBox.SuiteAboutBox
{
}
