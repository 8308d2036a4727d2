using System.Collections.Generic;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The actions of a Noah session.
    /// </summary>
    public interface INoahXActions : IEnumerable<INoahXAction>
    {
        void Add(INoahXAction action);

        /// <summary>Deletes the action with the given id.</summary>
        void Remove(int actionId);
    }
}
