using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralHardware.DeviceSync;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    /// <summary>
    /// A client of the instrument matched to a database client, with the instrument's sessions
    /// that are to be transferred into the database.
    /// </summary>
    public class ClientHolder
    {
        private readonly List<ICombinedSession> sessions;

        public ClientHolder(SELDAVEX.Common.DatabaseInterface.IPatient databaseClient, IPatient hardwareClient, IEnumerable<ICombinedSession> sessions)
        {
            DatabaseClient = databaseClient;
            HardwareClient = hardwareClient;
            this.sessions = sessions?.ToList() ?? new List<ICombinedSession>();
        }

        /// <summary>The database client the sessions go to.</summary>
        public SELDAVEX.Common.DatabaseInterface.IPatient DatabaseClient { get; }

        /// <summary>The client as the instrument holds it.</summary>
        public IPatient HardwareClient { get; }

        /// <summary>The instrument sessions still to be transferred.</summary>
        public IEnumerable<ICombinedSession> Sessions => sessions;

        /// <summary>True when the instrument also held sessions too old to be offered.</summary>
        public bool HasOldSessions { get; set; }

        /// <summary>True when the database client already has a session created at that time.</summary>
        public bool SessionExists(DateTime createDate)
        {
            return DatabaseClient?.Sessions?.Any(session => session.CreateDate == createDate) ?? false;
        }

        /// <summary>Drops the sessions the database client already has.</summary>
        public void RemovedExistingSessions()
        {
            sessions.RemoveAll(session => SessionExists(session.CreateDate));
        }
    }
}
