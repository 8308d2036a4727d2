namespace ZALNERO.Titan.GeneralSuiteAndModuleInterface
{
}
