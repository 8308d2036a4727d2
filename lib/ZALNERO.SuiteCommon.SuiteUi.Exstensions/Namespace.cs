namespace ZALNERO.SuiteCommon.SuiteUi.Exstensions
{
}
