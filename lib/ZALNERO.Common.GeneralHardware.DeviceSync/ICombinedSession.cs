using System;
using System.Collections.Generic;
using System.IO;

namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// A recorded session on the instrument: a protocol and the data of one or both sides.
    /// </summary>
    public interface ICombinedSession
    {

        /// <summary>Gets the protocol's name.</summary>
        string ProtocolName { get; }

        /// <summary>Gets when the session was recorded.</summary>
        DateTime CreateDate { get; }

        /// <summary>Gets the sides the session holds data for.</summary>
        Side Side { get; }

        /// <summary>Reads the session's measurements.</summary>
        IEnumerable<ISession> ReadSessions();

        /// <summary>Processes the data of a side into the session's measurements.</summary>
        void ProcessData(IDeviceSync device, Side sideToProcess);
    }
}
