using System;
using System.Collections.Generic;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.Logic
{
    /// <summary>
    /// Picks the sessions the general print elements show.
    /// </summary>
    public static class SessionExtensions
    {
        /// <summary>
        /// The sessions that hold at least one test.
        /// </summary>
        public static IEnumerable<ISession> SessionsWithData(this IEnumerable<ISession> sessions)
        {
            return sessions.Where(session => session != null && session.Tests != null && session.Tests.Any());
        }

        /// <summary>
        /// The sessions of the modules selected in <paramref name="modules"/>.
        /// </summary>
        public static IEnumerable<ISession> FilterBySelectedModules(this IEnumerable<ISession> sessions, Modules modules)
        {
            return sessions.Where(session => (ToModules(session.ModuleId.ToModuleIdEnum()) & modules) != 0);
        }

        /// <summary>
        /// The name of the module a session's module Guid stands for.
        /// </summary>
        public static string GetModuleName(this Guid moduleGuid)
        {
            return moduleGuid.ToModuleIdEnum().ToString();
        }

        /// <summary>
        /// The Modules flag of a module; Other for modules without one of their own.
        /// </summary>
        public static Modules ToModules(this ModuleId moduleId)
        {
            switch (moduleId)
            {
                case ModuleId.AUD:
                    return Modules.AUD;
                case ModuleId.IMP:
                    return Modules.IMP;
                case ModuleId.TEOAE:
                case ModuleId.TEOAEplus:
                case ModuleId.AS_TEOAE:
                case ModuleId.AS_TEOAEplus:
                    return Modules.TEOAE;
                case ModuleId.DPOAE:
                    return Modules.DPOAE;
                case ModuleId.HIT:
                    return Modules.HIT;
                case ModuleId.REM:
                    return Modules.REM;
                case ModuleId.ABRIS:
                    return Modules.ABRIS;
                case ModuleId.VO:
                    return Modules.VO;
                case ModuleId.ABR:
                    return Modules.ABR;
                case ModuleId.ASSR:
                    return Modules.ASSR;
                default:
                    return Modules.Other;
            }
        }
    }
}
