using System;
using System.Collections.Generic;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// A session of a module stored in Noah as the actions of one action group. A session read from
    /// Noah loads its protocol and tests from its actions when first asked for them; Save writes a new
    /// session as new actions and an existing one over its actions, both through the module's session
    /// generator.
    /// </summary>
    public class NOAHSession : EternalMarshalByRefObject, ISession
    {
        /// <summary>
        /// Data type code of a journal entry (the session's report).
        /// </summary>
        private const short JournalCode = 256;

        private readonly INoahXModuleInterface moduleServer;
        private ModuleId moduleId;
        private readonly NOAHClient client;
        private readonly List<INoahXAction> actions;
        private readonly List<ITest> tests = new List<ITest>();
        private readonly NOAHProtocol protocol = new NOAHProtocol();
        private bool loaded;
        private string name;

        /// <summary>
        /// What Load is given: the stored actions, or the first kind's A, B and journal (with nulls).
        /// </summary>
        private IEnumerable<INoahXAction> loadActions;

        /// <summary>
        /// A new session, created now.
        /// </summary>
        public NOAHSession(INoahXModuleInterface moduleServer, string sessionName, ModuleId moduleId, NOAHClient client)
            : this(moduleServer, sessionName, moduleId, DateTime.Now, client)
        {
        }

        /// <summary>
        /// A new session with its creation time.
        /// </summary>
        public NOAHSession(INoahXModuleInterface moduleServer, string sessionName, ModuleId moduleId, DateTime createDate, NOAHClient client)
        {
            this.moduleServer = moduleServer;
            this.moduleId = moduleId;
            this.client = client;
            actions = new List<INoahXAction>();
            loaded = true;
            Name = sessionName;
            CreateDate = createDate;
            protocol.ModuleId = moduleId.ToGuid();
        }

        /// <summary>
        /// A new session holding data another module (its Noah module id) measured.
        /// </summary>
        public NOAHSession(INoahXModuleInterface moduleServer, string sessionName, ModuleId moduleId, int alienModuleID, NOAHClient client)
            : this(moduleServer, sessionName, moduleId, DateTime.Now, client)
        {
            AlienModuleId = alienModuleID;
        }

        /// <summary>
        /// A session stored in Noah as the actions.
        /// </summary>
        public NOAHSession(INoahXModuleInterface moduleServer, IEnumerable<INoahXAction> actions, ModuleId moduleId, NOAHClient client)
        {
            this.moduleServer = moduleServer;
            this.moduleId = moduleId;
            this.client = client;
            this.actions = actions?.Where(action => action != null).ToList() ?? new List<INoahXAction>();
            loaded = this.actions.Count == 0;
            INoahXAction first = this.actions.FirstOrDefault();
            CreateDate = first == null ? DateTime.Now : first.DisplayDateTime(moduleId);
            protocol.ModuleId = moduleId.ToGuid();
        }

        /// <summary>
        /// A session stored in Noah as one or two measurement actions (actionB may be null) and its
        /// journal entry, found among the action group's actions.
        /// </summary>
        public NOAHSession(INoahXModuleInterface moduleServer, INoahXAction actionA, INoahXAction actionB, ModuleId moduleId, NOAHClient client)
            : this(moduleServer, actionA, actionB, FindJournal(moduleServer, actionA), moduleId, client)
        {
        }

        /// <summary>
        /// A session stored in Noah as one or two measurement actions and a journal entry (either may be
        /// null); loading hands the three to the generator in this order.
        /// </summary>
        public NOAHSession(INoahXModuleInterface moduleServer, INoahXAction actionA, INoahXAction actionB, INoahXAction journal, ModuleId moduleId, NOAHClient client)
            : this(moduleServer, new[] { actionA, actionB, journal }, moduleId, client)
        {
            loadActions = new[] { actionA, actionB, journal };
        }

        /// <summary>Noah knows no screener.</summary>
        public string ScreenerName => null;

        /// <summary>
        /// The examiner: the Noah user signed in for a new session, the initials of the user who
        /// stored the first action for a stored one.
        /// </summary>
        public IExaminer Examiner
        {
            get
            {
                INoahXAction first = actions.FirstOrDefault();
                return first == null ? new NoahExaminer(moduleServer?.CurrentUser) : (IExaminer)new ActionExaminer(first.UserInitials);
            }
        }

        /// <summary>
        /// The session's name (its protocol's), read with the session.
        /// </summary>
        public string Name
        {
            get
            {
                EnsureLoaded();
                return name;
            }

            set
            {
                name = value;
            }
        }

        /// <summary>
        /// The owning module; a module that made the session through the client's GetInstance sets it
        /// before saving.
        /// </summary>
        public Guid ModuleId
        {
            get { return moduleId.ToGuid(); }
            set
            {
                moduleId = value.ToModuleIdEnum();
                protocol.ModuleId = value;
            }
        }

        public DateTime CreateDate { get; set; }

        /// <summary>
        /// The Noah module id of the module that measured the data, 0 when it is this suite.
        /// </summary>
        public int AlienModuleId { get; }

        public IProtocol Protocol
        {
            get
            {
                EnsureLoaded();
                return protocol;
            }
        }

        public IEnumerable<ITest> Tests
        {
            get
            {
                EnsureLoaded();
                return tests;
            }
        }

        public string Image { get; set; }

        public string Report { get; set; }

        /// <summary>
        /// The client the session belongs to, null when it was read without one.
        /// </summary>
        public NOAHClient Client
        {
            get { return client; }
        }

        /// <summary>
        /// A new test of the session (ITest); null for any other type.
        /// </summary>
        public T GetInstance<T>() where T : class
        {
            if (typeof(T) == typeof(ITest))
            {
                EnsureLoaded();
                var test = new NOAHTest();
                tests.Add(test);
                return test as T;
            }

            return null;
        }

        public IHardwareInfo GetHardwareInfo()
        {
            return HardwareInfo.Unknown;
        }

        /// <summary>
        /// A Noah session has no data of its own beyond its settings, so nothing is added.
        /// </summary>
        public void EmbedMetaDataInProtocolSettings()
        {
        }

        /// <summary>
        /// True when the action is one of the session's.
        /// </summary>
        public bool ContainActionId(int id)
        {
            return actions.Any(action => action.ID == id);
        }

        public void Save()
        {
            Save(true);
        }

        /// <summary>
        /// A new session becomes actions of its creation time's action group; a stored one is written
        /// over its measurement actions and journal.
        /// </summary>
        public void Save(bool isLogging = true)
        {
            ISessionsGenerator generator = DependencySingleton.Instance.GetSessionsFactory(moduleId, moduleServer);
            if (actions.Count == 0)
            {
                generator.Save(this, CreateDate);
                return;
            }

            EnsureLoaded();
            List<INoahXAction> measurements = actions.Where(action => action.DataType.Code != JournalCode).ToList();
            INoahXAction journal = actions.FirstOrDefault(action => action.DataType.Code == JournalCode);
            generator.Update(measurements.ElementAtOrDefault(0), measurements.ElementAtOrDefault(1), journal, this);
        }

        /// <summary>
        /// Deletes the session's measurement actions and journal from Noah.
        /// </summary>
        public void Delete()
        {
            List<INoahXAction> measurements = actions.Where(action => action.DataType.Code != JournalCode).ToList();
            INoahXAction journal = actions.FirstOrDefault(action => action.DataType.Code == JournalCode);
            DependencySingleton.Instance.GetSessionsFactory(moduleId, moduleServer).Remove(measurements.ElementAtOrDefault(0), measurements.ElementAtOrDefault(1), journal);
            actions.Clear();
        }

        private void EnsureLoaded()
        {
            if (loaded)
            {
                return;
            }

            loaded = true;
            DependencySingleton.Instance.GetSessionsFactory(moduleId, moduleServer).Load(loadActions ?? actions, this);
        }

        private static INoahXAction FindJournal(INoahXModuleInterface moduleServer, INoahXAction action)
        {
            if (action == null)
            {
                return null;
            }

            return moduleServer?.CurrentClient?.Sessions?
                .SelectMany(session => session.Actions)
                .FirstOrDefault(candidate => candidate.DataType.Code == JournalCode && candidate.ActionGroup == action.ActionGroup);
        }
    
        /// <summary>The examiner of a stored session, named by the initials its action keeps.</summary>
        private class ActionExaminer : EternalMarshalByRefObject, IExaminer
        {
            public ActionExaminer(string initials)
            {
                Name = initials ?? string.Empty;
            }

            public string Name { get; }
        }
    }
}
