using System;
using SELDAVEX.Common.DatabaseInterface;
using IClient = ZALNERO.Common.DatabaseInterface.IClient;

namespace ZALNERO.Common.MiaDatabaseNext
{
    /// <summary>
    /// A client record of the MIA database, as the sessions stored under it see it.
    /// </summary>
    public class Client : EternalMarshalByRefObject, IClient
    {
        public Client(int id)
        {
            Id = id;
        }

        public int Id { get; }

        /// <summary>
        /// Raised when a session of the client was saved.
        /// </summary>
        public event EventHandler SessionListUpdated;

        /// <summary>
        /// Tells the client's listeners that its list of sessions changed.
        /// </summary>
        internal void NotifySessionListUpdated()
        {
            SessionListUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
