namespace ZALNERO.SuiteCommon.SuiteData
{
}
