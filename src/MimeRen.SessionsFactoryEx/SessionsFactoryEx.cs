/*
 * Picks the session generator subclass for a module ID when constructed and exposes it through
 * Factory. The Noah version is read once per process by the static constructor. The converter is
 * built lazily from that version and the instance logger. The logger field must be assigned before
 * the switch, because each generator is created with GetConverter(), which passes log to the
 * converter factory. An unlisted module ID leaves the generator null, and the constructor throws.
 */
using System;
using System.IO;
using SELDAVEX.Common;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Common.DatabaseInterface.NoahLibAL;
using SELDAVEX.Common.Framework;
using SELDAVEX.Database.NoahDatabaseNext;
using ZALNERO.Common.Logic.Tools.Awareness;
using SoltaRia;
using Logging;
using MimeRen.Properties;
using CommonDB;
namespace MimeRen.SessionsFactoryEx
{
    class SessionsFactoryEx
    {
        #region members
        private ISessionsGenerator sessionsGenerator = null;        
        internal ISessionsGenerator Factory { get { return sessionsGenerator; } }
        private INoahConverter converter;
        /// <summary>
        /// Read once by the static constructor before any instance exists; every converter built by
        /// this class uses this value.
        /// </summary>
        private static readonly int noahVersion;
        #endregion

        static SessionsFactoryEx()
        {
            noahVersion = VersionInfoFactory.Create().Simple;
        }

       /// <summary>
       /// Creates the converter on first call and caches it in the instance. Each constructor call
       /// asks for it only once, so one converter exists per factory.
       /// </summary>
       private INoahConverter GetConverter()
        {
            if (converter == null)
            {
                converter = new NoahConverterFactory().Create(noahVersion,log);
            }
            return converter;
        }

        private readonly ILogger log;

        public SessionsFactoryEx(ModuleId moduleId, INoahXModuleInterface moduleServer, ILogger logger)
        {
            // Must run before the switch: GetConverter hands log to the converter factory and
            // would otherwise pass null.
            log = logger;
            switch (moduleId)
            {
                case ModuleId.REM:
                    sessionsGenerator = new RemSessionGeneratorEx(moduleServer, GetConverter(),log);
                    break;
                case ModuleId.HIT:
                    sessionsGenerator = new HitSessionGeneratorEx(moduleServer, GetConverter(), log);
                    break;
                case ModuleId.Audiometer:
                    sessionsGenerator = new AudSessionGeneratorEx(moduleServer, GetConverter(), log);
                    break;
                case ModuleId.IMP:
                    sessionsGenerator = new ImpSessionGeneratorEx(moduleServer, GetConverter(), log);
                    break;
                case ModuleId.DPOAE:
                    sessionsGenerator = new DPOAESessionGeneratorEx(moduleServer, GetConverter(), log);
                    break;
                case ModuleId.ABRIS:
                    sessionsGenerator = new ABRISSessionGeneratorEx(moduleServer, GetConverter(), log);
                    break;
                case ModuleId.VO:
                    sessionsGenerator = new VoSessionGeneratorEx(moduleServer, GetConverter(), log);
                    break;
                case ModuleId.TOAE:
                    sessionsGenerator = new TOAESessionGeneratorEx(moduleServer, GetConverter(), log);
                    break;
                case ModuleId.ASSR:
                    sessionsGenerator = new ASSRSessionGeneratorEx(moduleServer, GetConverter(), log);
                    break;
                case ModuleId.ABR:
                    sessionsGenerator = new ABRSessionGeneratorEx(moduleServer, GetConverter(), log);
                    break;
                // Module IDs without a case leave sessionsGenerator null, which the check below
                // turns into an exception.
                default:
                    break;
            }
            // Guarantees that Factory never returns null on a constructed instance.
            if (sessionsGenerator == null)
            {
                throw new Exception("sessionsGenerator was not initialized.");
            }
        }
    }
}
