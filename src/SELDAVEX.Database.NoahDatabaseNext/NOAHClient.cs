/*
 * Presents the client currently open in the Noah module server as an IPatient, reading most
 * demographic fields live from the server's CurrentClient and exposing that client's sessions
 * grouped by module. Session lists are built per module by a factory from DependencySingleton and
 * cached in a dictionary. The Sessions property flattens them into one ObservableCollection whose
 * later additions are saved at once. Caches are dropped when the server raises ActionListChanged,
 * when a session is created for a module, or when UpdateSessionList runs, which also raises
 * SessionsChanged. A string-keyed property bag carries edit permission, validation state and the
 * clicked action, which selects the matching session and raises PropertyChanged.
 */
namespace SELDAVEX.Database.NoahDatabaseNext
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
	using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Xml;

    using SELDAVEX.Common.DatabaseInterface;
    using SELDAVEX.Common.ImageUtility;
    using SELDAVEX.Common.Logging.Exceptions;
    using SELDAVEX.Database.CommonDBSystem;
    using SELDAVEX.Database.CommonDBSystem.Db.DatabaseHelper;
    using SELDAVEX.Database.CommonDBSystem.Db.DatabaseHelper.SqLite;
    using SELDAVEX.Database.NoahDatabaseNext.Properties;
    using SELDAVEX.RemotingInterface;
    using SELDAVEX.Server.Interfaces;

    [CLSCompliant(false)]

    public class NOAHClient : EternalMarshalByRefObject, IPatient, IPropertyCollection, INotifyPropertyChanged
    {
        /// <summary>
        /// Source of all client data and session factories. It is set once by the constructor and
        /// read by the mapped getters, so their values always reflect whichever client the server
        /// currently has open.
        /// </summary>
        protected INoahXModuleInterface noahModuleServer = null;

        /// <summary>
        /// Per-module cache filled by FindSessions. A missing key means the list is rebuilt from
        /// the factory on next use, and UpdateSessionList and ReinitializeSessionList remove keys
        /// to force that.
        /// </summary>
        protected Dictionary<ModuleId, List<ISession>> sessionlists = new Dictionary<ModuleId, List<ISession>>();

        /// <summary>
        /// Flattened, lazily built view of every supported module's sessions, returned by Sessions.
        /// It is null until first read and is set back to null, with its CollectionChanged
        /// subscription removed, whenever caches are cleared.
        /// </summary>
        protected ObservableCollection<ISession> theCollection = null;

        /// <summary>
        /// Backing field for SelectedSession; set by the constructor's lookup and by the
        /// ClickedActionID property-bag entry.
        /// </summary>
        protected ISession currentSession = null;

        /// <summary>
        /// Static, so it is shared by every instance. When true, the next Add to a session
        /// collection throws a no-space database exception instead of saving, and the flag is reset
        /// to false.
        /// </summary>
        private static bool testWithErrorOrException = false;

        /// <summary>
        /// Looks up the session matching currentAction only when the action is valid; otherwise
        /// SelectedSession starts null.
        /// </summary>
        public NOAHClient(INoahXModuleInterface moduleServer, INoahXAction currentAction)
        {
            this.noahModuleServer = moduleServer;

            // Check if the session of the currentAction
            if (currentAction.IsValid)
            {
                // The lookup fills the per-module cache through GetSessions, and any failure
                // inside it leaves currentSession null rather than failing construction.
                currentSession = this.TryFindCurrentSession(currentAction);
            }


            // Subscribed after the lookup, so later action list changes clear the cache built
            // above.
            this.noahModuleServer.ActionListChanged += new INoahXModuleInterface_ActionListChangedEventHandler(this.noahModuleServer_ActionListChanged);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Clears the cached lists of eight named modules, drops the flattened collection, then
        /// raises SessionsChanged so listeners read again. A module not named here keeps its cached
        /// list.
        /// </summary>
        public void UpdateSessionList()
        {
            this.sessionlists.Remove(ModuleId.REM);
            this.sessionlists.Remove(ModuleId.HIT);
            this.sessionlists.Remove(ModuleId.AUD);
            this.sessionlists.Remove(ModuleId.IMP);
            this.sessionlists.Remove(ModuleId.DPOAE);
            this.sessionlists.Remove(ModuleId.ABRIS);
            this.sessionlists.Remove(ModuleId.VO);
            this.sessionlists.Remove(ModuleId.TEOAE);
            // Runs before the event is raised, so a handler that reads Sessions gets a freshly
            // built collection.
            this.UnsubscribeAndRemoveSessions();
            this.FireSessionsChanged();
        }

        public void UpdateClient()
        {
            throw new NotImplementedException("IDB2 - need to imlement Client update events");
        }

        /// <summary>
        /// Clearing the module's cache first means the next GetSessions or Sessions read asks the
        /// factory again instead of returning the list cached before this session existed.
        /// </summary>
        public ISession NewSession(string sessionName, ModuleId moduleId)
        {
            // Make sure that the session list is cached before we create the new session
            this.ReinitializeSessionList(moduleId);

            // Create the session
            return this.NewNoahSession(moduleId, sessionName);
        }

        /// <summary>
        /// Same as the two-argument overload, but passes createDate through to the session
        /// constructor.
        /// </summary>
        public ISession NewSession(string sessionName, ModuleId moduleId, DateTime createDate)
        {
            // Make sure that the session list is cached before we create the new session
            this.ReinitializeSessionList(moduleId);

            // Create the session
            return this.NewNoahSessionEx(moduleId, sessionName, createDate);
        }

        /// <summary>
        /// Same as the two-argument overload, but passes alienModuleID through to the session
        /// constructor.
        /// </summary>
        public ISession NewSession(string sessionName, ModuleId moduleId, int alienModuleID)
        {
            // Make sure that the session list is cached before we create the new session
            this.ReinitializeSessionList(moduleId);

            // Create the session
            return this.NewNoahSessionExEx(moduleId, sessionName, alienModuleID);
        }

        /// <summary>
        /// An iterator containing only yield break, so every caller gets an empty sequence whatever
        /// recordingSoftware is.
        /// </summary>
        public IEnumerable<ISession> GetRawSessions(string recordingSoftware)
        {
            yield break;
        }

        /// <summary>
        /// Finds the sessions for all modules in the current client.
        /// </summary>
        /// <param name="moduleId">If not given it will return all the sessions. </param>
        /// <returns>The list of supported session if a session was found. Else an empty list. </returns>
        public IEnumerable<ISession> GetSessions(ModuleId moduleId)
        {
            // The client is NOT in the query result - and it has to be.
            if (this.noahModuleServer.CurrentClient.IsValid == false)
            {
                // So we re return an empty list to avoid searching.
                return new List<ISession>();
            }

            // This should NEVER be null as we test it above if the client is valid
            List<ISession> sessions;

            // This could result in a empty session if the session is removed expect that this is handled in function below
            // Find the right sessions
            if (moduleId == ModuleId.MODULE_ID_DICOM_COMPRESSION_PROP)
            {
                // Return all sessions
                sessions = new List<ISession>();
                // MODULE_ID_DICOM_COMPRESSION_PROP acts as the all-modules selector here. Every
                // supported module's list is appended, in SupportedModules order, to a new list,
                // so changing the result leaves the caches untouched.
                foreach (ModuleId id in DependencySingleton.Instance.SupportedModules)
                {
                    List<ISession> moduleSessions = this.FindSessions(id);
                    sessions.AddRange(moduleSessions);
                }
            }
            else
            {
                // Return the sessions for the module given
                if (Array.IndexOf(DependencySingleton.Instance.SupportedModules, moduleId) == -1)
                {
                    // A module outside SupportedModules yields an empty array without touching the
                    // factory or the cache.
                    return new ISession[0];
                }

                // For a single module the cached list object itself is returned, unless the
                // factory gave null. A caller that adds or removes items therefore changes the
                // cache.
                sessions = this.FindSessions(moduleId);
            }

            

            return sessions;
        }

        /// <summary>
        /// Empty body; the overload taking isLogging forwards here.
        /// </summary>
        public void Save()
        {
        }

        /// <summary>
        /// Raises SessionsChanged only when at least one handler is attached. UpdateSessionList
        /// calls it, and outside callers can too.
        /// </summary>
        public void FireSessionsChanged()
        {
			if (this.SessionsChanged != null)
			{
				this.SessionsChanged();
			}
        }

        /// <summary>
        /// Drops one module's cached list and the flattened collection without raising
        /// SessionsChanged. Each NewSession overload calls it before creating a session.
        /// </summary>
        public void ReinitializeSessionList(ModuleId moduleId)
        {
            this.sessionlists.Remove(moduleId);
            
            this.UnsubscribeAndRemoveSessions();
        }

        /// <summary>
        /// Finds the current session for the current NoahActionObject (see IClient interface).
        /// NOTE: This class does not have a real backing database that SELDAVEX can handle so we need to take a 
        /// connection to the server with our NoahActionId which is an actual existing reference into the server
        /// database (an action in Noah takes care of it).
        /// The client also have a reference which is needed.
        /// We can then find the correct session given the client and this reference.
        /// </summary>
        /// <returns></returns>
        private ISession TryFindCurrentSession(INoahXAction currentAction)
        {
            // Any exception from the server, the singleton or the display-time lookup is
            // swallowed, and the method returns null.
            try
            {
                // Gathers every action of the current client that shares the given action's group,
                // skipping three data type codes. A null client or session list makes actions
                // null, and the FirstOrDefault call below then throws, which the catch turns into
                // a null result.
                List<INoahXAction> actions = this.noahModuleServer.CurrentClient?.Sessions?.SelectMany(q => q.Actions).Where(
                      action => action.ActionGroup == currentAction.ActionGroup
                             && action.DataType.Code != 257
                             && action.DataType.Code != 256
                             && action.DataType.Code != 269).ToList();

                // The module is taken from the first remaining action. With no actions left,
                // FirstOrDefault passes null to GetModuleIDFromAction.
                ModuleId moduleId = DependencySingleton.Instance.GetModuleIDFromAction(actions.FirstOrDefault());
                IEnumerable<ISession> sessions = this.GetSessions(moduleId);
                DateTime displayDateTime = currentAction.DisplayDateTime(moduleId);
                // A session matches when its CreateDate equals the action's display time for that
                // module exactly. The first match in the list wins, and no match falls through to
                // return null.
                foreach (ISession candidateSession in sessions)
                {
                    if (displayDateTime == candidateSession.CreateDate)
                    {
                        return candidateSession;
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Searches the sessions of all supported modules for the first one holding the action id,
        /// or returns null if none does. Every item is cast to NOAHSession, so a session of another
        /// type throws InvalidCastException.
        /// </summary>
        private ISession FindCurrentSessionById(int id)
        {
            IEnumerable<ISession> sessions = this.GetSessions(ModuleId.MODULE_ID_DICOM_COMPRESSION_PROP);
            var list = sessions?.Cast<NOAHSession>().ToList();
            return list?.FirstOrDefault(session => session.ContainActionId(id));
        }

        /// <summary>
        /// Detaches the save-on-add handler before dropping the collection, so additions to a
        /// collection handed out earlier no longer save through this client.
        /// </summary>
        private void UnsubscribeAndRemoveSessions()
        {
            if (this.theCollection != null)
            {
                this.theCollection.CollectionChanged -= OnCollectionChanged;
                this.theCollection = null;
            }
        }

        /// <summary>
        /// Returns a list of noah session objects based on module id
        /// </summary>
        /// <param name="moduleId">The iSELDAVEX module id of the module that you want the sessions of</param>
        /// <returns></returns>
        private List<ISession> FindSessions(ModuleId moduleId)
        {
            List<ISession> sessions = null;

            // TryGetValue leaves sessions null when the module has no cache entry.
            this.sessionlists.TryGetValue(moduleId, out sessions);

            if (sessions == null)
            {
                // Only a non-null factory result is cached. A null result is replaced below by an
                // empty list that is not stored, so the factory is asked again on the next call.
                sessions = DependencySingleton.Instance.GetSessionsFactory(moduleId, this.noahModuleServer) .CreateSessionList();

                if (sessions != null)
                {
                    this.sessionlists.Add(moduleId, sessions);
                }
            }

            if (sessions == null)
            {
                sessions = new List<ISession>();
            }

            return sessions;
        }

        #region PropertyBag interface start
        #region IPropertyCollection Members

        public IEnumerable<string> PropertyNames
        {
            get
            {
                // A new array is built on each read.
                return new[] { "EditAllowed", "Validate", "Test", "ClickedActionID" };
            }
        }

        /// <summary>
        /// Auto-property kept on this object only; the indexer neither reads nor writes it.
        /// </summary>
        public bool Test { get; set; }

        #endregion

        /// <summary>
        /// Answers true for exactly three names. The == comparison is ordinal and case-sensitive,
        /// so any other spelling returns false.
        /// </summary>
        public bool PropertyExists(string propertyName)
        {
            if (propertyName == "EditAllowed" || propertyName == "Validated" || propertyName == "ClickedActionID")
            {
                return true;
            }

            return false;
        }

        public object this[string propertyName]
        {
            get
            {
                switch (propertyName)
                {
                    case "EditAllowed":
                        INoahVersionInformation versionInformation = new NoahVersionInformation();
                        // On Noah engine 3, editing is allowed only when the client's CreateDate
                        // equals DateTime.Today; on other engines it is always allowed. A new
                        // NoahVersionInformation is created on each read.
                        return versionInformation.IsNoahEngine3 ? this.CreateDate.Equals(DateTime.Today) : true;

                    case "Validated":
                        return this.Validated;

                    // Any other name, ClickedActionID included, throws on get.
                    default:
                        throw new NotSupportedException("The property is not supported.");
                }
            }
            set
            {
                // Names other than the two handled here are ignored without error.
                switch (propertyName)
                {
                    case "Validated":
                        // value must be a boxed bool; anything else throws InvalidCastException.
                        this.Validated = (bool)value;
                        break;
                    case "ClickedActionID":
                        // value must be a boxed int action id. The matching session, or null when
                        // none holds the id, becomes SelectedSession, and PropertyChanged is
                        // raised.
                        this.SelectedSession = this.FindCurrentSessionById((int)value);
                        break;
                }
            }
        }

        public Type GetPropertyType(string propertyName)
        {
            // Returns null for every name, known or not.
            return null;
        }

        #endregion



        #region Property SessionCollectionChanged

        /// <summary>
        /// Raised only through FireSessionsChanged, which UpdateSessionList calls after clearing
        /// caches.
        /// </summary>
        public event Action SessionsChanged;
        #endregion

        #region IPatient Members

            /// <summary>
            /// Read from the server on each access. If reading the current client's ID throws,
            /// int.MinValue is returned instead.
            /// </summary>
            public int Id
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.ID;
                    }
                    catch (Exception)
                    {
                        return int.MinValue;
                    }
                }
            }

            /// <summary>
            /// Auto-property stored on this object; nothing here sends it to the server.
            /// </summary>
            public bool? Active { get; set; }

        /// <summary>
        /// Guid.Empty is returned when reading the client's Guid throws, and the setter always
        /// throws NotImplementedException.
        /// </summary>
        public Guid UniqueId
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.Guid;
                }
                catch (Exception)
                {
                    return Guid.Empty;
                }
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// This and the other string getters below return string.Empty when the server read throws.
        /// Their setters throw, so patient data can be read but not changed through this class.
        /// </summary>
        public string SocialSecurityNumber
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.SSNumber;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string PatientNo
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.Number;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        /// <summary>
        /// Unlike the string fields, this has no try/catch, so an exception from the server reaches
        /// the caller, including ToString.
        /// </summary>
        public DateTime BirthDate
        {
            get
            {
                return this.noahModuleServer.CurrentClient.BirthDate;
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

            /// <summary>
            /// Auto-property kept on this object; it is not read from the server.
            /// </summary>
            public DateTime ExpectedBirthDate { get; set; }

        /// <summary>
        /// The server's integer gender code is compared with the Gender values cast to int, so a
        /// code equal to (int)Gender.Female returns Female. Any code equal to neither Female nor
        /// Male maps to NotSet. CurrentClient is read up to twice, and errors are not caught.
        /// </summary>
        public Gender Gender
        {
            get
            {
                if (this.noahModuleServer.CurrentClient.Gender == (int)Gender.Female)
                {
                    return Gender.Female;
                }
                if (this.noahModuleServer.CurrentClient.Gender == (int)Gender.Male)
                {
                    return Gender.Male;
                }
                return Gender.NotSet;
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public string FirstName
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.FirstName;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string Middlename
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.MiddleName;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string LastName
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.LastName;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string Address
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.Address1;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string Address2
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.Address2;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string Address3
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.Address3;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

            public string City
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.City;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    throw new Exception("Not implemented");
                }
            }

            public string ZipCode
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.PostalCode;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    throw new Exception("Not implemented");
                }
            }

            public string County
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.Province;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    throw new Exception("Not implemented");
                }
            }

            public string Country
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.Country;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    throw new Exception("Not implemented");
                }
            }

        /// <summary>
        /// Read without a try/catch, so server errors propagate. The EditAllowed property-bag entry
        /// compares this value with today.
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                return this.noahModuleServer.CurrentClient.CreateDate;
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public string Physician
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.Physician;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string Mobile
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.MobileTelephone;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string Phone
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.HomeTelephone;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string Email
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.Email;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string Insurer
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.Insurance1;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        public string InsuranceNumber
        {
            get
            {
                try
                {
                    return this.noahModuleServer.CurrentClient.Insurance2;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

            public string Salutation
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.Salutation;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    throw new Exception("Not implemented");
                }
            }

            public string Title
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.Title;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    throw new Exception("Not implemented");
                }
            }

            public string Other1
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.Other1;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    throw new NotImplementedException();
                }
            }


            public string Other2
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.Other2;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public string ReferredBy
            {
                get
                {
                    try
                    {
                        return this.noahModuleServer.CurrentClient.Referral;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                set
                {
                    throw new Exception("Not implemented");
                }
            }

            #region not implemented

            /// <summary>
            /// This region holds plain auto-properties. Values set on them stay on this instance
            /// and are neither read from nor written to the server.
            /// </summary>
            public bool IsInsured { get; set; }

            public string Initials { get; set; }

            public string Municipal { get; set; }

            public string State { get; set; }

            public int CountryId { get; set; }

            public string Fax { get; set; }

            public DateTime UpdateDate { get; set; }

            public string MothersName { get; set; }

            public string Occupation { get; set; }

            public string Remarks { get; set; }

            public string BillingNumber { get; set; }

            public string XmlInfo { get; set; }

            public bool IsImported { get; set; }

            public string ImportSource { get; set; }

            public IImage Image { get; set; }

            public IClinic Clinic { get; private set; }
            #endregion


        public void Delete()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// NOAH DOES NOT SUPPORT SAVE - Save is done through close of the db.
        /// </summary>
        public  void Save(bool isLogging = true)
        {
            // NOAH3 - session is always saved..
            this.Save();
        }

        public void Update()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Setting raises PropertyChanged named SelectedSession whenever a handler is attached,
        /// even if the value is unchanged.
        /// </summary>
        public ISession SelectedSession
        {
            get
            {
                return this.currentSession;
            }
            set
            {
                this.currentSession = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SelectedSession"));
                }
            }
        }

        /// <summary>
        /// Only ISession is supported. It creates a session with an empty name and the default
        /// ModuleId, which through NewSession also clears that module's cached list. Any other T
        /// yields null.
        /// </summary>
        public T GetInstance<T>() where T : class
        {
            if (typeof(T) == typeof(ISession))
            {
                return this.NewSession(string.Empty, default(ModuleId)) as T;
            }

            return null;
        }
        #endregion

        public IEnumerable<ISession> Sessions
        {
            get
            {
                // With an invalid client, an empty collection that is not cached is returned on
                // each read.
                if (this.noahModuleServer.CurrentClient.IsValid == false)
                {
                    return new Collection<ISession>();
                }

                // Built once and reused until UpdateSessionList or ReinitializeSessionList sets it
                // back to null.
                if (this.theCollection == null)
                {
                    this.theCollection = new ObservableCollection<ISession>();

                    foreach (ModuleId moduleID in DependencySingleton.Instance.SupportedModules)
                    {
                        // Within each module the newest sessions come first, and modules follow
                        // SupportedModules order, so the whole collection is not sorted by date
                        // across modules. Sorting works on a copy, so the cached lists keep their
                        // own order.
                        List<ISession> moduleSessions = this.FindSessions(moduleID).OrderByDescending(x => x.CreateDate).ToList();
                        moduleSessions.ForEach(this.theCollection.Add);
                    }

                    // Subscribed only after filling, so loading existing sessions does not save
                    // them, while later Adds made by callers do.
                    this.theCollection.CollectionChanged += OnCollectionChanged;
                }

                return this.theCollection;
            }

            private set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Lists every IPatient field, one per line. Each mapped getter reads the server, and
        /// BirthDate, Gender and CreateDate are not guarded, so a failed server read makes ToString
        /// throw.
        /// </summary>
        public override string ToString()
        {
            var text = new StringBuilder();
            text.AppendFormat("Id: {0}\n", this.Id);
            text.AppendFormat("SocialSecurityNumber: {0}\n", this.SocialSecurityNumber);
            text.AppendFormat("PatientNo: {0}\n", this.PatientNo);
            text.AppendFormat("FirstName: {0}\n", this.FirstName);
            text.AppendFormat("Middlename: {0}\n", this.Middlename);
            text.AppendFormat("LastName: {0}\n", this.LastName);
            text.AppendFormat("Address: {0}\n", this.Address);
            text.AppendFormat("Address2: {0}\n", this.Address2);
            text.AppendFormat("Address3: {0}\n", this.Address3);
            text.AppendFormat("City: {0}\n", this.City);
            text.AppendFormat("ZipCode: {0}\n", this.ZipCode);
            text.AppendFormat("County: {0}\n", this.County);
            text.AppendFormat("Physician: {0}\n", this.Physician);
            text.AppendFormat("Mobile: {0}\n", this.Mobile);
            text.AppendFormat("Phone: {0}\n", this.Phone);
            text.AppendFormat("Email: {0}\n", this.Email);
            text.AppendFormat("Insurer: {0}\n", this.Insurer);
            text.AppendFormat("InsuranceNumber: {0}\n", this.InsuranceNumber);
            text.AppendFormat("IsInsured: {0}\n", this.IsInsured);
            text.AppendFormat("ReferredBy: {0}\n", this.ReferredBy);
            text.AppendFormat("Initials: {0}\n", this.Initials);
            text.AppendFormat("Municipal: {0}\n", this.Municipal);
            text.AppendFormat("State: {0}\n", this.State);
            text.AppendFormat("CountryId: {0}\n", this.CountryId);
            text.AppendFormat("Country: {0}\n", this.Country);
            text.AppendFormat("Fax: {0}\n", this.Fax);
            text.AppendFormat("MothersName: {0}\n", this.MothersName);
            text.AppendFormat("Occupation: {0}\n", this.Occupation);
            text.AppendFormat("Remarks: {0}\n", this.Remarks);
            text.AppendFormat("BillingNumber: {0}\n", this.BillingNumber);
            text.AppendFormat("XmlInfo: {0}\n", this.XmlInfo);
            text.AppendFormat("IsImported: {0}\n", this.IsImported);
            text.AppendFormat("ImportSource: {0}\n", this.ImportSource);
            text.AppendFormat("Salutation: {0}\n", this.Salutation);
            text.AppendFormat("Title: {0}\n", this.Title);
            text.AppendFormat("UniqueId: {0}\n", this.UniqueId);
            text.AppendFormat("BirthDate: {0}\n", this.BirthDate);
            text.AppendFormat("Gender: {0}\n", this.Gender);
            text.AppendFormat("CreateDate: {0}\n", this.CreateDate);
            text.AppendFormat("UpdateDate: {0}\n", this.UpdateDate);
            text.AppendFormat("Other1: {0}\n", this.Other1);
            text.AppendFormat("Other2: {0}\n", this.Other2);
            return text.ToString();
        }

        /// <summary>
        /// Virtual factories used by the NewSession overloads, so a subclass can supply its own
        /// NOAHSession. Each passes this client to the session constructor.
        /// </summary>
        protected virtual NOAHSession NewNoahSession(ModuleId moduleId, string sessionName)
        {
            return new NOAHSession(this.noahModuleServer, sessionName, moduleId, this);
        }

        protected virtual NOAHSession NewNoahSessionEx(ModuleId moduleId, string sessionName, DateTime createDate)
        {
            return new NOAHSession(this.noahModuleServer, sessionName, moduleId, createDate, this);
        }

        protected virtual NOAHSession NewNoahSessionExEx(ModuleId moduleId, string sessionName, int alienModuleID)
        {
            return new NOAHSession(this.noahModuleServer, sessionName, moduleId, alienModuleID, this);
        }

        /// <summary>
        /// Read and written by the Validated property-bag entry.
        /// </summary>
        protected virtual bool Validated { get; set; }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Reacts only to Add actions with at least one new item; removes, replaces, moves and
            // resets do nothing.
            if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Add && notifyCollectionChangedEventArgs.NewItems.Count > 0)
            {
                if (testWithErrorOrException)
                {
                    testWithErrorOrException = false;
                    // The exception carries a NoAvailableSpace marker in its Data dictionary and
                    // is thrown before any added session is saved.
                    var noSpaceException = new GeneralDatabaseException(Resources.errorNoAvailableSpace, null);
                    noSpaceException.Data[ErrorGuids.NoAvailableSpace] = true;
                    throw noSpaceException;                    
                }

                // Each added item is expected to be a NOAHSession and is saved as soon as it
                // enters the collection.
                foreach (object addedSession in notifyCollectionChangedEventArgs.NewItems)
                {
                    (addedSession as NOAHSession).Save();
                }
            }
        }

        /// <summary>
        /// The session and action indexes are not used. Any change clears the cached lists of the
        /// eight named modules and raises SessionsChanged.
        /// </summary>
        private void noahModuleServer_ActionListChanged(int SessionIndex, int ActionIndex)
        {
            // initialize session list
            this.UpdateSessionList();
        }
    }
}
