namespace ZALNERO.SuiteCommon.SuiteResources.StartUpChecks
{
}
