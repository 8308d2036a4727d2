namespace ZALNERO.SuiteCommon.SuiteData.DataModel
{
}
