/*
 * Callback signature receiving an IModuleLogic, named for a change of the current module.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void CurrentModulChangedDelegate(IModuleLogic module);
}
