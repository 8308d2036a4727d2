/*
 * Picks the ISessionsGenerator for one module ID at construction and exposes it through Factory.
 * Each of the ten listed module IDs maps to its own generator class, all built with the same
 * module server; RemSessionGenerator is the REM one. An ID outside the switch leaves the field
 * null, and the constructor then throws, so a constructed SessionsFactory always has a generator.
 */
using System;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// Handles all conversions between module supportet by the DataConnectorModuleInterface.
    /// </summary>
    internal class SessionsFactory
    {
        /// <summary>
        /// Assigned only in the constructor, so Factory returns the same generator for the lifetime
        /// of this object.
        /// </summary>
        private ISessionsGenerator sessionsGenerator;

        /// <summary>
        /// Property giving acces to the requested DGSHEarTransClass.
        /// </summary>
        internal ISessionsGenerator Factory
        {
            get { return sessionsGenerator; }
        }

        /// <summary>
        /// Constructor initializing DGSHEarTransClass depending on module as specified by the attribute moduleId.
        /// </summary>
        /// <param name="moduleId">Integer specifying the module.</param>
        /// <param name="moduleServer"></param>
        public SessionsFactory(ModuleId moduleId, INoahXModuleInterface moduleServer)
        {
            // There is no default branch, so unmatched IDs fall through to the null check below.
            switch (moduleId)
            {
                case ModuleId.REM:
                    sessionsGenerator = new RemSessionGenerator(moduleServer);
                    break;

                case ModuleId.HIT:
                    sessionsGenerator = new HitSessionGenerator(moduleServer);
                    break;

                case ModuleId.AUD:
                    sessionsGenerator = new AudSessionGenerator(moduleServer);
                    break;

                case ModuleId.IMP:
                    sessionsGenerator = new ImpSessionGenerator(moduleServer);
                    break;

                case ModuleId.DP:
                    sessionsGenerator = new DPOAESessionGenerator(moduleServer);
                    break;

                case ModuleId.ABR_IS:
                    sessionsGenerator = new ABRISSessionGenerator(moduleServer);
                    break;

                case ModuleId.VO:
                    sessionsGenerator = new VoSessionGenerator(moduleServer);
                    break;

                case ModuleId.TinyTP:
                    sessionsGenerator = new TOAESessionGenerator(moduleServer);
                    break;

                case ModuleId.Evrovex_ASSR:
                    sessionsGenerator = new ASSRSessionGenerator(moduleServer);
                    break;

                case ModuleId.Evrovex_ABR:
                    sessionsGenerator = new ABRSessionGenerator(moduleServer);
                    break;
            }

            if (sessionsGenerator == null)
            {
                // The thrown type is the base Exception class, so callers have to catch Exception
                // to recover from an unsupported module.
                throw new Exception(@"sessionsGenerator was not initialized.");
            }
        }
    }
}
