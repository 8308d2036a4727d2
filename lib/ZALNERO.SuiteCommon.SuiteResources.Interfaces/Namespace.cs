namespace ZALNERO.SuiteCommon.SuiteResources.Interfaces
{
}
