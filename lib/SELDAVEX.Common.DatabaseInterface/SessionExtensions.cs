using System.Collections.Generic;
using System.Linq;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// Picks sessions out of a list.
    /// </summary>
    public static class SessionExtensions
    {
        /// <summary>
        /// The sessions of the module <paramref name="moduleId"/> (by the Guid the session stores).
        /// </summary>
        public static IEnumerable<ISession> FilterBy(this IEnumerable<ISession> sessions, ModuleId moduleId)
        {
            return sessions.Where(session => session != null && session.ModuleId == moduleId.ToGuid());
        }
    }
}
