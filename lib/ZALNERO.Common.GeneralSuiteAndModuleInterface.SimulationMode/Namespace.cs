namespace ZALNERO.Common.GeneralSuiteAndModuleInterface.SimulationMode
{
}
