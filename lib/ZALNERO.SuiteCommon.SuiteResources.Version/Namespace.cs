namespace ZALNERO.SuiteCommon.SuiteResources.Version
{
}
