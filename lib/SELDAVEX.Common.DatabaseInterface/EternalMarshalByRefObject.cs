using System;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// A MarshalByRefObject whose remoting lease never runs out, so a database object handed to
    /// another application domain stays reachable for as long as it lives.
    /// </summary>
    public abstract class EternalMarshalByRefObject : MarshalByRefObject
    {
        /// <summary>
        /// No lease: the object is never disconnected by the remoting lifetime service.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
