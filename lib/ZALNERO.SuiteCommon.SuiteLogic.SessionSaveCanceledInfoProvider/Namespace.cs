namespace ZALNERO.SuiteCommon.SuiteLogic.SessionSaveCanceledInfoProvider
{
}
