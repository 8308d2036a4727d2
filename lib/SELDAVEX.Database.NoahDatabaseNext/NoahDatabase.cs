using System;
using System.Collections.Generic;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The database of a suite Noah started: the client selected in Noah and its sessions, stored as
    /// Noah actions through Noah's module server. Noah selects the client, so the suite shows no
    /// client selector.
    /// </summary>
    public class NoahDatabase : EternalMarshalByRefObject, IDatabase
    {
        private INoahXModuleInterface moduleServer;
        private NOAHClient patient;

        public NoahDatabase(INoahXModuleInterface moduleServer, int noahModuleId)
        {
            this.moduleServer = moduleServer;
            NoahModuleId = noahModuleId;
        }

        /// <summary>
        /// The suite's Noah module id (manufacturer id in the upper 16 bits).
        /// </summary>
        public int NoahModuleId { get; }

        /// <summary>
        /// Noah selects the client before it starts the suite and the suite keeps that client, so
        /// the client never switches here.
        /// </summary>
        public event Action PrepareSwitchPatient;

        /// <summary>
        /// See <see cref="PrepareSwitchPatient"/>: the client never switches here.
        /// </summary>
        public event Action<int, int> PatientChanged;

        public DatabaseType DatabaseType
        {
            get { return DatabaseType.Noah; }
        }

        /// <summary>
        /// True while Noah's module server has a valid client.
        /// </summary>
        public bool IsConnected
        {
            get { return moduleServer?.CurrentClient?.IsValid == true; }
        }

        /// <summary>
        /// The client selected in Noah; null when disconnected.
        /// </summary>
        public IPatient SelectedPatient
        {
            get
            {
                if (moduleServer == null)
                {
                    return null;
                }

                return patient ?? (patient = new NOAHClient(moduleServer, moduleServer.CreateAction()));
            }
        }

        public IExaminer SelectedExaminer
        {
            get { return moduleServer == null ? null : new NoahExaminer(moduleServer.CurrentUser); }
        }

        public void Disconnect()
        {
            moduleServer = null;
            patient = null;
        }

        /// <summary>
        /// Noah offers no search: nothing is found.
        /// </summary>
        public IEnumerable<T> Find<T>(string filter, int start, int count, out int total) where T : class
        {
            total = 0;
            return new List<T>();
        }

        /// <summary>
        /// A new object of the selected client (a session), or null.
        /// </summary>
        public T GetInstance<T>() where T : class
        {
            return SelectedPatient?.GetInstance<T>();
        }

        public bool HasSessionImageSupport()
        {
            return false;
        }

        /// <summary>
        /// A session's report is kept as its journal entry.
        /// </summary>
        public bool HasSessionReportSupport()
        {
            return true;
        }

        public bool ShowPatientSelector()
        {
            return false;
        }

        /// <summary>
        /// Selects the session holding the action Noah opened the suite with.
        /// </summary>
        public void SendCommandLineActionRequestToDbImpl(int uniqueActionId)
        {
            if (SelectedPatient is NOAHClient client)
            {
                client["ClickedActionID"] = uniqueActionId;
            }
        }
    }
}
