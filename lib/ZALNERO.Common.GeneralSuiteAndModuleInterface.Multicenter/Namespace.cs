namespace ZALNERO.Common.GeneralSuiteAndModuleInterface.Multicenter
{
}
