/*
 * Collects Form 15 sessions from the loaded modules into three lists, one per kind. The Module_2
 * module supplies Imp sessions and the Module_1 module supplies Tone and Speech sessions, each
 * through the IForm15SessionProvider interface the module returns. When a module is absent, its
 * lists are set to empty lists rather than null.
 */
using System.Linq;
using System.Collections.Generic;

using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.PdfForms
{
    public class Form15SessionProvider
    {
        public List<Form15Session> ImpSessions { get; }
        public List<Form15Session> ToneSessions { get; }
        public List<Form15Session> SpeechSessions { get; }
        public Form15SessionProvider(IEnumerable<IModuleLogic> moduleLogics)
        {
            if (moduleLogics.Any(m => m.ModuleId == SELDAVEX.Common.DatabaseInterface.ModuleId.Module_2))
            {
                // Single throws InvalidOperationException if two modules share this id. ToList
                // puts the Imp sessions into a new list owned by this object.
                IForm15SessionProvider impModule = moduleLogics.Single(m => m.ModuleId == SELDAVEX.Common.DatabaseInterface.ModuleId.Module_2).GetInterface<IForm15SessionProvider>();
                ImpSessions = impModule.GetSessions()[Form15Session.SessionType.Imp].ToList();
            }
            else
            {
                ImpSessions = new List<Form15Session>();
            }
            if (moduleLogics.Any(m => m.ModuleId == SELDAVEX.Common.DatabaseInterface.ModuleId.Module_1))
            {
                IForm15SessionProvider audiometerModule = moduleLogics.Single(m => m.ModuleId == SELDAVEX.Common.DatabaseInterface.ModuleId.Module_1).GetInterface<IForm15SessionProvider>();
                ToneSessions = audiometerModule.GetSessions()[Form15Session.SessionType.Tone].ToList();
                // GetSessions is called again here, once for each kind taken from this module.
                SpeechSessions = audiometerModule.GetSessions()[Form15Session.SessionType.Speech].ToList();
            }
            else
            {
                ToneSessions = new List<Form15Session>();
                SpeechSessions = new List<Form15Session>();
            }
        }
    }
}
