using System;
using System.Collections.Generic;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// A module's sessions in Noah: listing them, loading one from its actions and saving one as
    /// actions.
    /// </summary>
    public interface ISessionsGenerator
    {
        /// <summary>The module's sessions of the current client.</summary>
        List<ISession> CreateSessionList();

        /// <summary>Fills destination from the session's actions; false when they can't be read.</summary>
        bool Load(IEnumerable<INoahXAction> actions, ISession destination);

        /// <summary>Saves a new session as actions of the action group groupId.</summary>
        void Save(ISession session, DateTime groupId);

        /// <summary>Saves the session again over its measurement actions objA and objB and its journal.</summary>
        void Update(INoahXAction objA, INoahXAction objB, INoahXAction journalExisting, ISession session);

        /// <summary>Deletes the session's actions.</summary>
        void Remove(INoahXAction objA, INoahXAction objB, INoahXAction journal);
    }
}
