using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// What a suite tells the Noah database (SELDAVEX.Database.NoahDatabaseNext): the modules it
    /// supports, which Noah actions are its own, the module an action belongs to and the session
    /// generator of a module.
    /// </summary>
    public interface IConfiguration
    {
        ModuleId[] SupportedModules { get; }

        bool IsActionGroupUsed(INoahXAction action);

        ModuleId GetModuleIDFromAction(INoahXAction action);

        ISessionsGenerator GetSessionsFactory(ModuleId moduleId, INoahXModuleInterface moduleServer);
    }
}
