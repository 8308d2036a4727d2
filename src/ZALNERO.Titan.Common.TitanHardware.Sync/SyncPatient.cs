/*
 * Represents one patient record kept in sync with a device. Personal fields and the session list
 * are filled lazily through an IPatientLoadSaveStrategy. The first constructor builds a
 * placeholder known only by guid, display name and metadata, whose fields read "Unknown" until
 * loaded. The second builds a new, unsaved patient with an empty session list and no strategy.
 * Sessions are loaded on first access to CombinedSessions and turned one-to-one into IXmlSession
 * objects, and equality weighs the guid, the metadata and the saved flag together.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Sync {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZALNERO.Common.GeneralHardware.DeviceSync;


    internal partial class SyncPatient : IPatient {

        /// <summary>
        /// Every XmlSession built by Convert receives this instance's GetList method as a delegate.
        /// </summary>
        internal readonly DataParsers dataParsers = new DataParsers();

        public SyncPatient(IPatientLoadSaveStrategy patientLoadSaveStrategy,
            Guid guid,
            string displayName,
            object metaData) {

            // LoadInfo, CombinedSessions and RemoveCombinedSessions all hand their work to this
            // strategy.
            this.patientLoadSaveStrategy = patientLoadSaveStrategy;

            this.guid = guid;
            this.displayName = displayName;

            // These will default to Unknown.
            FirstName = "Unknown";
            LastName = "Unknown";
            Address = "Unknown";
            Zip = "Unknown";
            BirthDate = default(DateTime);
            Telephone = "Unknown";
            Id = "Unknown";

            // A non-null object of any other type makes this cast throw InvalidCastException,
            // while null passes through.
            this.metaData = (PatientMetaData)metaData;
            // They are not loaded -> no data.
            combinedSessions = null;
            // We are not aware of any changes.
            ChangesSaved = true;
        } //Constructor


        public SyncPatient(
            Guid guid,
            string firstName, string lastName,
            string address, string zip,
            DateTime birthDate,
            string phone, string id) {

            // No strategy is stored here. Because the session list starts empty rather than null,
            // CombinedSessions returns it without asking a strategy.
            this.guid = guid;

            FirstName = firstName;
            LastName = lastName;
            Address = address;
            Zip = zip;
            BirthDate = birthDate;
            Telephone = phone;
            Id = id;

            combinedSessions = new List<ICombinedSession>();
            metaData = new PatientMetaData();
            // For example, "Ann" and "Lee" give "Ann Lee".
            displayName = firstName + " " + lastName;
            ChangesSaved = false;
        } //Constructor


        public Guid UniqueId {
            get {
                return this.guid;
            }
        }


        public string FirstName {
            get;
            private set;
        }


        public string LastName {
            get;
            private set;
        }


        public string Address {
            get;
            private set;
        }


        public string Zip {
            get;
            private set;
        }


        public DateTime BirthDate {
            get;
            private set;
        }


        public string Telephone {
            get;
            private set;
        }


        public string Id {
            get;
            private set;
        }


        /// <summary>
        /// This class holds no sex field, so this always reports unknown.
        /// </summary>
        public bool? IsFemale {
            get {
                return null;
            }
        }


        public bool HasData {
            get {
                // A SessionFileNumber of zero means no session data, and any other value counts as
                // data.
                return metaData.SessionFileNumber != 0;
            }
        }


        public IList<ICombinedSession> CombinedSessions {
            get {
                try {
                    // Null means the list has not been loaded yet. The list is created before the
                    // strategy is called, so if loading throws, the exception is swallowed and the
                    // partly filled list is kept and never reloaded. Items that are not
                    // ICombinedSession are dropped by OfType.
                    if (combinedSessions == null) {
                        combinedSessions = new List<ICombinedSession>();

                        foreach (var session in patientLoadSaveStrategy.LoadSessionList(this).OfType<ICombinedSession>()) {
                            combinedSessions.Add(session);
                        }
                    }
                }catch(Exception) {
                }

                return combinedSessions;
            }
        } //CombinedSessions


        public void RemoveCombinedSessions(IEnumerable<ICombinedSession> combinedSessionsToRemove) {
            patientLoadSaveStrategy.RemoveCombinedSessions(this, combinedSessionsToRemove);
        } //RemoveCombinedSessions


        public void DeleteAllSessions() {
            // Reading CombinedSessions loads the list first if needed, so the strategy receives
            // the full set. Setting the field to null makes the next read reload it.
            RemoveCombinedSessions(CombinedSessions);
            this.combinedSessions = null;
        } //DeleteAllSessions


        public bool ChangesSaved {
            get;
            private set;
        } //ChangesSaved


        public void LoadInfo() {
            // If the changes are not saved, then either this patient was loaded from the device
            // or has been modified later on. In any of these cases, the filename does not match
            // the non-existent file, or the current version.
            if (!this.ChangesSaved) {
                return;
            }

            this.patientLoadSaveStrategy.LoadPatient(this);
        } //LoadInfo


        /// <summary>
        /// This is the same flag as ChangesSaved, and its setter is the only way to change
        /// ChangesSaved after construction.
        /// </summary>
        public bool OnHardware {
            get {
                return ChangesSaved;
            }
            set {
                this.ChangesSaved = value;
            }
        }


        public object MetaData {
            get {
                return this.metaData;
            }
            set {
                this.metaData = (PatientMetaData)value;
            }
        } //MetaData


        public void RemoveCombinedSession(SyncCombinedSession combinedSession) {
            // This changes only the in-memory list, not the strategy, and needs the list to be
            // loaded already, since the field is not filled lazily here.
            this.combinedSessions.Remove(combinedSession);
        } //RemoveCombinedSession


        public void LoadDataFromHardware(
            Guid hardwareGuid,
            string firstName,
            string lastName,
            string address,
            string zip,
            DateTime birthDate,
            string phone,
            string id) {

            // The all-F marker guid swaps in a fresh random guid, which then passes the match
            // check below.
            if (hardwareGuid == ChangedGuid)
                hardwareGuid = this.guid = Guid.NewGuid();

            // Any other guid must equal the one already held. Otherwise ArgumentException is
            // thrown before any field changes.
            if (hardwareGuid != this.guid) {
                throw new ArgumentException("Client unique id does not match the loaded file.");
            }

            FirstName = firstName;
            LastName = lastName;
            Address = address;
            Zip = zip;
            BirthDate = birthDate;
            Telephone = phone;
            Id = id;
        } //LoadDataFromHardware


        public override string ToString() {
            // displayName is set only by the constructors, so loading data from hardware does not
            // change this text.
            return displayName;
        } //ToString


        public override bool Equals(object obj) {
            // The exact type check means instances of derived types are never equal to a
            // SyncPatient.
            if (obj == null || obj.GetType() != typeof(SyncPatient))
                return false;
            return this == (SyncPatient)obj;
        } //Equals


        public override int GetHashCode() {
            // The hash changes whenever the guid is replaced by LoadDataFromHardware.
            return guid.GetHashCode();
        } //GetHashCode


        public static bool operator !=(SyncPatient a, SyncPatient b) {
            return !(a == b);
        } //operator !=


        public static bool operator ==(SyncPatient a, SyncPatient b) {
            // Worked case: a has the empty guid and ChangesSaved true, and b has guid G. Their
            // guids differ, so the result comes from comparing their metaData with
            // PatientMetaData's == operator. If both guids were non-empty and different, the
            // result would be false.
            if (ReferenceEquals(a, b))
                return true;

            if (((object)a == null) || ((object)b == null))
                return false;

            // If both guids are null then check the metaData.
            if (a.guid == NullGuid && b.guid == NullGuid)
                return a.metaData == b.metaData;

            // If the guids are not null and is the same then return ok.
            if (a.guid == b.guid)
                return true;

            // If one of the guids are null check the other and metaData.
            if (a.guid == NullGuid && a.ChangesSaved)
                return a.metaData == b.metaData;

            // Finally the reversed null check.
            if (b.guid == NullGuid && b.ChangesSaved)
                return a.metaData == b.metaData;

            return false;
        } //operator ==


        public IEnumerable<IXmlSession> XmlSessions {
            get {
                // Select defers the work, so Convert runs, and may throw, only while the result is
                // enumerated, and each enumeration builds new XmlSession objects.
                return CombinedSessions.Select(combinedSession => Convert(combinedSession));
            }
        }


        private IXmlSession Convert(ICombinedSession combinedSession) {
            var sessions = combinedSession.ReadSessions().ToArray();

            // A combined session must hold exactly one session. More than one is rejected as
            // unsupported, and none as an argument error.
            if (sessions.Length > 1) {
                throw new NotSupportedException("Combined sessions are not supported");
            }

            if (sessions.Length == 0) {
                throw new ArgumentException("No sessions found");
            }

            return new XmlSession(sessions[0], combinedSession, dataParsers.GetList);
        } //Convert


        private List<ICombinedSession> combinedSessions;
        private Guid guid;
        private PatientMetaData metaData;
        /// <summary>
        /// When LoadDataFromHardware receives this marker value, it replaces the patient's guid.
        /// </summary>
        private static readonly Guid ChangedGuid = new Guid("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");
        /// <summary>
        /// This equals Guid.Empty, which operator == treats as an unknown guid that falls back to
        /// comparing metadata.
        /// </summary>
        private static readonly Guid NullGuid = new Guid();
        private readonly string displayName;
        private readonly IPatientLoadSaveStrategy patientLoadSaveStrategy;
    } //SyncPatient
} //namespace
