using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SELDAVEX.Common.DatabaseInterface;
using SeldavexDiagnostics.Common.DatabaseInterface;

namespace SELDAVEX.Database.StandaloneDatabaseNext
{
    /// <summary>
    /// The suite's own database: clients with their sessions and tests, kept as one XML file per
    /// client in the Clients folder under the path it is given.
    /// </summary>
    public class SAInterface : EternalMarshalByRefObject, IDatabase, IExportHelpers
    {
        private const string ClientFolderName = "Clients";

        private readonly object storeLock = new object();

        private readonly List<SAPatient> clients = new List<SAPatient>();

        private readonly string clientFolder;

        private SAPatient selectedPatient;

        /// <summary>
        /// Opens (and creates when missing) the database under the given folder and reads its
        /// clients. Windows separators in the path are taken as this system's separator.
        /// </summary>
        public SAInterface(string path)
        {
            DatabasePath = ToLocalPath(path);
            clientFolder = Path.Combine(DatabasePath, ClientFolderName);
            selectedPatient = new SAPatient(this);
            try
            {
                Directory.CreateDirectory(clientFolder);
                foreach (string file in Directory.GetFiles(clientFolder, "*.xml"))
                {
                    SAPatient patient = ReadClient(file);
                    if (patient != null)
                    {
                        clients.Add(patient);
                    }
                }

                IsConnected = true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                IsConnected = false;
            }
        }

        /// <summary>Raised before the selected client is replaced.</summary>
        public event Action PrepareSwitchPatient;

        /// <summary>Raised after the selected client changed, with the old and the new client's index.</summary>
        public event Action<int, int> PatientChanged;

        /// <summary>The folder the database is kept in.</summary>
        public string DatabasePath { get; }

        public virtual DatabaseType DatabaseType => DatabaseType.StandAlone;

        public bool IsConnected { get; private set; }

        /// <summary>
        /// The client the suite works on. A fresh database holds an unsaved client with an empty
        /// id, which counts as no client chosen.
        /// </summary>
        public SAPatient SelectedPatient
        {
            get => selectedPatient;
            set => SelectPatient(value);
        }

        IPatient IDatabase.SelectedPatient => selectedPatient;

        /// <summary>The examiner is the user signed in to this computer.</summary>
        public IExaminer SelectedExaminer { get; } = new SAExaminer(Environment.UserName);

        /// <summary>The saved clients, in the order they were read or created.</summary>
        public IEnumerable<SAPatient> Clients
        {
            get
            {
                lock (storeLock)
                {
                    return clients.ToArray();
                }
            }
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        /// <summary>
        /// Clients whose names, id, address, zip code or phone contain filter (any case; an empty
        /// filter matches all), sorted by last and first name.
        /// </summary>
        public IEnumerable<T> Find<T>(string filter, int start, int count, out int total) where T : class
        {
            if (!typeof(T).IsAssignableFrom(typeof(SAPatient)))
            {
                total = 0;
                return Enumerable.Empty<T>();
            }

            string term = (filter ?? string.Empty).Trim().ToLowerInvariant();
            SAPatient[] matches = Clients
                .Where(client => term.Length == 0 || client.SearchText.Contains(term))
                .OrderBy(client => client.LastName, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(client => client.FirstName, StringComparer.CurrentCultureIgnoreCase)
                .ToArray();
            total = matches.Length;
            return matches.Skip(Math.Max(start, 0)).Take(Math.Max(count, 0)).Cast<T>().ToArray();
        }

        /// <summary>A new client of this database; it is stored on its first Save.</summary>
        public T GetInstance<T>() where T : class
        {
            if (typeof(T).IsAssignableFrom(typeof(SAPatient)))
            {
                return new SAPatient(this) { UniqueId = Guid.NewGuid(), CreateDate = DateTime.Now } as T;
            }

            return null;
        }

        public bool HasSessionImageSupport()
        {
            return false;
        }

        public bool HasSessionReportSupport()
        {
            return false;
        }

        /// <summary>
        /// Shows the client list (with search and new client entry) and selects the chosen client.
        /// </summary>
        public bool ShowPatientSelector()
        {
            using (var selector = new PatientSelectorForm(this))
            {
                if (selector.ShowDialog() != DialogResult.OK || selector.SelectedClient == null)
                {
                    return false;
                }

                SelectPatient(selector.SelectedClient);
                return true;
            }
        }

        /// <summary>The standalone database has no host to send actions from, so there is nothing to open.</summary>
        public void SendCommandLineActionRequestToDbImpl(int uniqueActionId)
        {
        }

        /// <summary>A new session of the module for the selected client.</summary>
        public ISession NewSession(ModuleId moduleId)
        {
            SASession session = (SASession)selectedPatient.GetInstance<ISession>();
            session.ModuleId = moduleId.ToGuid();
            return session;
        }

        /// <summary>The session and its client as an XML document, read from the start.</summary>
        public Stream ExportCurrentSession(ISession session)
        {
            SAPatient owner = (session as SASession)?.Patient ?? selectedPatient;
            XElement client = owner.ToXml(new[] { session });
            var stream = new MemoryStream();
            new XDocument(client).Save(stream);
            stream.Position = 0;
            return stream;
        }

        /// <summary>Makes the client the selected one, announcing the switch.</summary>
        internal void SelectPatient(SAPatient patient)
        {
            if (patient == null || ReferenceEquals(patient, selectedPatient))
            {
                return;
            }

            int oldIndex = IndexOf(selectedPatient);
            PrepareSwitchPatient?.Invoke();
            selectedPatient = patient;
            PatientChanged?.Invoke(oldIndex, IndexOf(patient));
        }

        /// <summary>Writes the client's file, adding the client to the database when new.</summary>
        internal void Store(SAPatient patient)
        {
            CheckWriteAllowed();
            lock (storeLock)
            {
                if (patient.UniqueId == Guid.Empty)
                {
                    patient.UniqueId = Guid.NewGuid();
                }

                Directory.CreateDirectory(clientFolder);
                string file = ClientFile(patient.UniqueId);
                string temporary = file + ".tmp";
                new XDocument(patient.ToXml(patient.SavedSessions)).Save(temporary);
                if (File.Exists(file))
                {
                    File.Delete(file);
                }

                File.Move(temporary, file);
                if (!clients.Contains(patient))
                {
                    clients.Add(patient);
                }
            }
        }

        /// <summary>Throws when the database may not be written to; the standalone database always may.</summary>
        protected virtual void CheckWriteAllowed()
        {
        }

        private int IndexOf(SAPatient patient)
        {
            lock (storeLock)
            {
                return clients.IndexOf(patient);
            }
        }

        private string ClientFile(Guid uniqueId)
        {
            return Path.Combine(clientFolder, uniqueId.ToString("D") + ".xml");
        }

        private SAPatient ReadClient(string file)
        {
            try
            {
                return SAPatient.FromXml(this, XDocument.Load(file).Root);
            }
            catch (Exception exception) when (exception is System.Xml.XmlException || exception is FormatException || exception is IOException)
            {
                // A damaged file is left where it is and its client is not listed.
                return null;
            }
        }

        private static string ToLocalPath(string path)
        {
            return (path ?? string.Empty).Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
