namespace ZALNERO.SuiteCommon.SuiteResources
{
}
