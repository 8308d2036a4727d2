using System.Collections.Generic;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The sessions of a Noah client; the filter decides which actions they show.
    /// </summary>
    public interface INoahXSessions : IEnumerable<INoahXSession>
    {
        INoahXFilter Filter { get; }
    }
}
