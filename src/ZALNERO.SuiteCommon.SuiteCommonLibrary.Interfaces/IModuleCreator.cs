/*
 * Creates the IModuleLogic for a module id, given the configuration and a test action logger.
 */
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IModuleCreator
    {
        IModuleLogic CreateModule(ModuleId moduleId, IConfiguration config, ITestActionLogger logger);
    }
}
