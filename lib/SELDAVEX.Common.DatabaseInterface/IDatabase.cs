using System;
using System.Collections.Generic;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The database the suite keeps its clients and sessions in.
    /// </summary>
    public interface IDatabase
    {
        DatabaseType DatabaseType { get; }

        bool IsConnected { get; }

        /// <summary>The client the suite works on; a not-valid client when none is chosen.</summary>
        IPatient SelectedPatient { get; }

        IExaminer SelectedExaminer { get; }

        void Disconnect();

        /// <summary>
        /// Up to count objects of type T matching filter, from position start on; total is the
        /// number of matches in all.
        /// </summary>
        IEnumerable<T> Find<T>(string filter, int start, int count, out int total) where T : class;

        /// <summary>A new, unsaved object of type T belonging to this database.</summary>
        T GetInstance<T>() where T : class;

        bool HasSessionImageSupport();

        bool HasSessionReportSupport();

        /// <summary>Shows the database's client selection; false when none was chosen.</summary>
        bool ShowPatientSelector();

        /// <summary>Opens the action the host asked the suite for on its command line.</summary>
        void SendCommandLineActionRequestToDbImpl(int uniqueActionId);

        /// <summary>Raised before the selected client is replaced by another.</summary>
        event Action PrepareSwitchPatient;

        /// <summary>Raised after the selected client changed, with the old and the new client's index.</summary>
        event Action<int, int> PatientChanged;
    }
}
