using MimeRen;
using NoahStandIn;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    public static class NoahDatebaseFactory
    {
        /// <summary>
        /// The Noah database of a suite with the Noah module id and configuration, on the given module
        /// server or, without one, on the one Noah gives the module.
        /// </summary>
        public static IDatabase Create(INoahXModuleInterface moduleServerControl, int noahModuleId, IConfiguration configuration)
        {
            DependencySingleton.Instance.Configuration = configuration;
            INoahXModuleInterface moduleServer = moduleServerControl ?? NoahHost.Connect(noahModuleId);
            return new NoahDatabase(moduleServer, noahModuleId);
        }
    }
}
