namespace GeneralSuiteAndModuleInterface
{
}
