namespace ZALNERO.SuiteCommon.SuiteResources.StartUpChecks.StartUpChecksExceptions
{
}
