namespace ZALNERO.SuiteCommon.SuiteLogic.Settings.Data
{
}
