/*
 * Signature of ISuiteLogic.ModuleChanged, passing the module logic concerned.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void ModuleChangedDelegate(IModuleLogic module);
}
