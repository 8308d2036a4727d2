namespace ZALNERO.SuiteCommon.SuiteResources.SuiteEnums
{
}
