namespace ZALNERO.SuiteCommon.SuiteResources.Database
{
}
