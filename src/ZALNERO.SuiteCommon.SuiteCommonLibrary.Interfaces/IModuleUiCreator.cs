/*
 * Creates the IModuleUi for a module id, given both the suite logic and the suite UI.
 */
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.ModuleControlInterface;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IModuleUiCreator
    {
        IModuleUi CreateModuleUi(ModuleId moduleId, ISuiteLogic suiteLogic, ISuiteUi suiteUi);
    }
}
