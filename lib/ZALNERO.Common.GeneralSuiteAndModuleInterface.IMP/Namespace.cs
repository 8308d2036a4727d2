namespace ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP
{
}
