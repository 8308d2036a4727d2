// Stand-in for the OtoAccess host program's database module (MIA): the host's client, examiner,
// session and test records, kept in memory, and the ids of the current selections. Not the real
// host's code; written from the calls the module proxy makes.
using System;
using System.Data;
using System.Windows.Forms;
using ZALNERO.Common.MIA;
using ZALNERO.Common.MIA.Shell;

namespace OtoAccessStandIn
{
    /// <summary>
    /// The host's database. It is a form and a module of the host, as the proxy expects: it finds
    /// the database among the shell's modules and listens to the form's Closing.
    /// </summary>
    public class OtoAccessMiaDatabase : Form, IMia, IModule
    {
        private const string CurrentClinicKey = "CurrentClinicId";
        private readonly DataSet store = new DataSet("OtoAccess");

        public OtoAccessMiaDatabase()
        {
            store.ExtendedProperties[CurrentClinicKey] = 0;
        }

        /// <summary>
        /// Raised when a module tells the host that its session is done.
        /// </summary>
        public event EventHandler SessionFinalizedByModule;

        /// <summary>
        /// How many times a module has finalized its session.
        /// </summary>
        public int FinalizedSessionCount { get; private set; }

        /// <summary>
        /// The tables of the database (client, examiner, session, test, hardware ...).
        /// </summary>
        public DataSet Store
        {
            get { return store; }
        }

        public int CurrentClientId { get; set; }

        public int CurrentClinicId
        {
            get { return (int)store.ExtendedProperties[CurrentClinicKey]; }
            set { store.ExtendedProperties[CurrentClinicKey] = value; }
        }

        public int CurrentExaminerId { get; set; }

        public int CurrentInstrumentId { get; set; }

        public int CurrentSessionGroupId { get; set; }

        public int CurrentSessionId { get; set; }

        public int CurrentUserId { get; set; }

        public ZALNERO.Common.MIA.IClient GetClientObject
        {
            get { return new ClientRecord(store); }
        }

        public IClinic GetClinicObject
        {
            get { return new ClinicRecord(store); }
        }

        public ZALNERO.Common.MIA.IExaminer GetExaminerObject
        {
            get { return new ExaminerRecord(store); }
        }

        public ZALNERO.Common.MIA.ISession GetSessionObject
        {
            get { return new SessionRecord(store); }
        }

        public ZALNERO.Common.MIA.ITest GetTestObject
        {
            get { return new TestRecord(store); }
        }

        public IHardware GetHardwareObject
        {
            get { return new HardwareRecord(store); }
        }

        public IHardwareGroup GetHardwareGroupObject
        {
            get { return new HardwareGroupRecord(store); }
        }

        public IInstrument GetInstrumentObject
        {
            get { return new InstrumentRecord(store); }
        }

        public IFile GetFileObject
        {
            get { return new FileRecord(store); }
        }

        public ISessionGroup GetSessionGroupObject
        {
            get { return new SessionGroupRecord(store); }
        }

        /// <summary>
        /// A module is done with its session: the current session is cleared.
        /// </summary>
        public void SessionFinalized()
        {
            FinalizedSessionCount++;
            CurrentSessionId = 0;
            SessionFinalizedByModule?.Invoke(this, EventArgs.Empty);
        }

        public bool ModuleEnabled
        {
            get { return true; }
        }

        public string ModuleName
        {
            get { return "Database"; }
        }

        public void Initialize(IShell shell)
        {
        }

        public void Finalizer()
        {
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        internal static int CurrentClinicOf(DataSet store)
        {
            return (int)store.ExtendedProperties[CurrentClinicKey];
        }
    }
}
