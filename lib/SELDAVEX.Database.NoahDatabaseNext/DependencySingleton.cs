/*
 * Gives the Noah database classes one shared hold on the suite configuration.
 * NoahDatebaseFactory.Create stores it in Configuration, and the forwarding members then pass
 * module and action questions on to it. Any of them called before that store throws
 * InvalidOperationException, so the factory must run first.
 */
using MimeRen;
using System;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The suite configuration the Noah database was made with, for the classes that need it.
    /// </summary>
    public class DependencySingleton
    {
        /// <summary>
        /// Built once when the type initializes; the private constructor below keeps it the only
        /// instance.
        /// </summary>
        private static readonly DependencySingleton instance = new DependencySingleton();

        private DependencySingleton()
        {
        }

        public static DependencySingleton Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Set by NoahDatebaseFactory.
        /// </summary>
        public IConfiguration Configuration { get; set; }

        public ModuleId[] SupportedModules
        {
            get { return Current.SupportedModules; }
        }

        public bool IsActionGroupUsed(INoahXAction action)
        {
            return Current.IsActionGroupUsed(action);
        }

        public ModuleId GetModuleIDFromAction(INoahXAction action)
        {
            return Current.GetModuleIDFromAction(action);
        }

        public ISessionsGenerator GetSessionsFactory(ModuleId moduleId, INoahXModuleInterface moduleServer)
        {
            return Current.GetSessionsFactory(moduleId, moduleServer);
        }

        private IConfiguration Current
        {
            // Every forwarding member reads through here, so a null configuration fails with a
            // clear message.
            get { return Configuration ?? throw new InvalidOperationException("The Noah database has no suite configuration."); }
        }
    }
}
