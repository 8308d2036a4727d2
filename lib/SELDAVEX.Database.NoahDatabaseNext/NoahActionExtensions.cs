using System;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// Noah actions seen as parts of a session.
    /// </summary>
    public static class NoahActionExtensions
    {
        /// <summary>
        /// The time the session of the action is shown with: its action group, which a session is
        /// saved under (the same for every module).
        /// </summary>
        public static DateTime DisplayDateTime(this INoahXAction action, ModuleId moduleId)
        {
            return action.ActionGroup;
        }
    }
}
