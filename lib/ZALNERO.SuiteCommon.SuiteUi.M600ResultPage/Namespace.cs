namespace ZALNERO.SuiteCommon.SuiteUi.M600ResultPage
{
}
