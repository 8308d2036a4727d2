/*
 * Holds one client of the standalone database: named text fields, birth date, gender and the
 * sessions saved for the client. It also converts them to and from the Client element of the
 * client's file. Setters raise PropertyChanged only when the value really changes. Saving the
 * client, or adding or deleting a session, goes through the owning SAInterface's Store, which
 * rewrites the whole client file with all saved sessions. Session changes then raise
 * SessionsChanged. The session list is locked on every access, and callers only ever get copies of
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.StandaloneDatabaseNext
{
    /// <summary>
    /// A client of the standalone database with the sessions saved for it.
    /// </summary>
    public class SAPatient : EternalMarshalByRefObject, IPatient, INotifyPropertyChanged
    {
        private readonly SAInterface database;

        private readonly List<SASession> sessions = new List<SASession>();

        /// <summary>
        /// Text fields keyed by property name. Each key becomes the element name in the file and is
        /// read back under that same name, so renaming a property leaves the value of older files
        /// under the old key.
        /// </summary>
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        /// <summary>
        /// Birth date and gender are plain fields, so FromXml can set them without raising
        /// PropertyChanged.
        /// </summary>
        private DateTime birthDate;

        private Gender gender;

        private ISession selectedSession;

        /// <summary>
        /// A client built here has an empty UniqueId until Store assigns one or the caller sets it.
        /// </summary>
        internal SAPatient(SAInterface database)
        {
            this.database = database;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action SessionsChanged;

        public Guid UniqueId { get; set; }

        public DateTime CreateDate { get; set; }

        public string FirstName { get => GetField(nameof(FirstName)); set => SetField(nameof(FirstName), value); }

        public string Middlename { get => GetField(nameof(Middlename)); set => SetField(nameof(Middlename), value); }

        public string LastName { get => GetField(nameof(LastName)); set => SetField(nameof(LastName), value); }

        public string SocialSecurityNumber { get => GetField(nameof(SocialSecurityNumber)); set => SetField(nameof(SocialSecurityNumber), value); }

        public string Address { get => GetField(nameof(Address)); set => SetField(nameof(Address), value); }

        public string Address2 { get => GetField(nameof(Address2)); set => SetField(nameof(Address2), value); }

        public string City { get => GetField(nameof(City)); set => SetField(nameof(City), value); }

        public string County { get => GetField(nameof(County)); set => SetField(nameof(County), value); }

        public string ZipCode { get => GetField(nameof(ZipCode)); set => SetField(nameof(ZipCode), value); }

        public string Phone { get => GetField(nameof(Phone)); set => SetField(nameof(Phone), value); }

        public string Mobile { get => GetField(nameof(Mobile)); set => SetField(nameof(Mobile), value); }

        public DateTime BirthDate
        {
            get => birthDate;
            set
            {
                if (birthDate == value)
                {
                    return;
                }

                birthDate = value;
                OnPropertyChanged(nameof(BirthDate));
            }
        }

        public Gender Gender
        {
            get => gender;
            set
            {
                if (gender == value)
                {
                    return;
                }

                gender = value;
                OnPropertyChanged(nameof(Gender));
            }
        }

        /// <summary>The saved sessions, newest first.</summary>
        public IEnumerable<ISession> Sessions => SavedSessions.OrderByDescending(session => session.CreateDate).ToArray();

        public ISession SelectedSession
        {
            get => selectedSession;
            set
            {
                // The comparison is by reference, so assigning the same session object again
                // raises no event.
                if (ReferenceEquals(selectedSession, value))
                {
                    return;
                }

                selectedSession = value;
                OnPropertyChanged(nameof(SelectedSession));
            }
        }

        internal SAInterface Database => database;

        /// <summary>
        /// A copy taken under the lock, so callers can enumerate it while sessions are added or
        /// removed.
        /// </summary>
        internal IEnumerable<SASession> SavedSessions
        {
            get
            {
                lock (sessions)
                {
                    return sessions.ToArray();
                }
            }
        }

        /// <summary>Lower-case text of the fields a search looks in.</summary>
        internal string SearchText =>
            string.Join("\n", new[] { FirstName, Middlename, LastName, SocialSecurityNumber, Address, ZipCode, Phone, Mobile })
                .ToLowerInvariant();

        /// <summary>A new session of this client, created now; it is stored on its first Save.</summary>
        public T GetInstance<T>() where T : class
        {
            // Any T that an SASession can be assigned to gets one, for example ISession, which
            // NewSession asks for. Any other type gets null.
            if (typeof(T).IsAssignableFrom(typeof(SASession)))
            {
                // The new session is not in this client's list yet; SaveSession adds it.
                return new SASession(this, Guid.NewGuid()) { CreateDate = DateTime.Now } as T;
            }

            return null;
        }

        /// <summary>Stores the client with its saved sessions.</summary>
        public void Save(bool isLogging = true)
        {
            // Writes the client file with every saved session. Store also adds the client to the
            // database's list the first time.
            database.Store(this);
        }

        public override string ToString()
        {
            return $"{LastName}, {FirstName}";
        }

        /// <summary>Stores the session with this client (replacing its earlier version).</summary>
        internal void SaveSession(SASession session)
        {
            // Saving the same session object again keeps a single entry in the list; its current
            // contents are written each time.
            lock (sessions)
            {
                if (!sessions.Contains(session))
                {
                    sessions.Add(session);
                }
            }

            // The whole client file is rewritten, so this session is stored together with all the
            // others.
            database.Store(this);
            SessionsChanged?.Invoke();
        }

        /// <summary>Removes the session from this client's store.</summary>
        internal void DeleteSession(SASession session)
        {
            bool removed;
            lock (sessions)
            {
                removed = sessions.Remove(session);
            }

            // A session this client does not hold causes no write and no event.
            if (!removed)
            {
                return;
            }

            // Clearing the selection through the property makes it raise PropertyChanged before
            // the file is written.
            if (ReferenceEquals(selectedSession, session))
            {
                SelectedSession = null;
            }

            database.Store(this);
            SessionsChanged?.Invoke();
        }

        internal XElement ToXml(IEnumerable<ISession> sessionsToWrite)
        {
            // Dates use the round-trip "o" format with the invariant culture, so ParseDate reads
            // them back with the same kind.
            var client = new XElement("Client",
                new XAttribute("UniqueId", UniqueId.ToString("D")),
                new XAttribute("CreateDate", CreateDate.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute("BirthDate", BirthDate.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute("Gender", Gender.ToString()));
            // Null fields are not written. They load back as missing, which GetField also reports
            // as null.
            foreach (KeyValuePair<string, string> field in fields.Where(field => field.Value != null))
            {
                client.Add(new XElement(field.Key, field.Value));
            }

            // Only SASession instances are written; any other ISession in the sequence is skipped.
            client.Add(new XElement("Sessions", sessionsToWrite.OfType<SASession>().Select(session => session.ToXml())));
            return client;
        }

        internal static SAPatient FromXml(SAInterface database, XElement client)
        {
            // A malformed UniqueId or date throws FormatException, which ReadClient catches,
            // leaving that client unlisted. A missing Gender loads as NotSet.
            var patient = new SAPatient(database)
            {
                UniqueId = Guid.Parse((string)client.Attribute("UniqueId")),
                CreateDate = ParseDate((string)client.Attribute("CreateDate")),
                birthDate = ParseDate((string)client.Attribute("BirthDate")),
                gender = (Gender)Enum.Parse(typeof(Gender), (string)client.Attribute("Gender") ?? nameof(Gender.NotSet)),
            };
            // Every child except Sessions is read back as a text field under its local name, the
            // reverse of ToXml.
            foreach (XElement field in client.Elements().Where(element => element.Name != "Sessions"))
            {
                patient.fields[field.Name.LocalName] = field.Value;
            }

            foreach (XElement session in client.Element("Sessions")?.Elements("Session") ?? Enumerable.Empty<XElement>())
            {
                patient.sessions.Add(SASession.FromXml(patient, session));
            }

            return patient;
        }

        internal static DateTime ParseDate(string text)
        {
            // RoundtripKind keeps the Local or Utc kind that the "o" format wrote. An empty or
            // missing value gives DateTime's default.
            return string.IsNullOrEmpty(text) ? default(DateTime) : DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        private string GetField(string name)
        {
            return fields.TryGetValue(name, out string value) ? value : null;
        }

        private void SetField(string name, string value)
        {
            // A missing field and a null one compare equal, so setting null on an unset field adds
            // no entry and raises no event.
            if (GetField(name) == value)
            {
                return;
            }

            fields[name] = value;
            OnPropertyChanged(name);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
