// Stand-in for the OtoAccess host program's database (MIA): A session record. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;
using System.Linq;

namespace OtoAccessStandIn
{
    /// <summary>
    /// A session record.
    /// </summary>
    internal class SessionRecord : OtoAccessRecord, ZALNERO.Common.MIA.ISession
    {
        private static readonly string[] Columns = { "fld_examiner_id", "fld_hardware_id", "fld_hardwaregroup_id", "fld_sessiongroup_id", "fld_createdate", "fld_updatedate", "fld_sessionname", "fld_sessionsettings", "fld_sessiondescription" };

        public SessionRecord(DataSet store)
            : base(store, "session", Columns, "fld_examiner_id")
        {
        }

        public int ExaminerId
        {
            get { return Get<int>("fld_examiner_id"); }
            set { Set("fld_examiner_id", value); }
        }

        public int HardwareId
        {
            get { return Get<int>("fld_hardware_id"); }
            set { Set("fld_hardware_id", value); }
        }

        public int HardwareGroupId
        {
            get { return Get<int>("fld_hardwaregroup_id"); }
            set { Set("fld_hardwaregroup_id", value); }
        }

        public int SessionGroupId
        {
            get { return Get<int>("fld_sessiongroup_id"); }
            set { Set("fld_sessiongroup_id", value); }
        }

        public string CreateDate
        {
            get { return Get<string>("fld_createdate"); }
            set { Set("fld_createdate", value); }
        }

        public string UpdateDate
        {
            get { return Get<string>("fld_updatedate"); }
            set { Set("fld_updatedate", value); }
        }

        public string SessionName
        {
            get { return Get<string>("fld_sessionname"); }
            set { Set("fld_sessionname", value); }
        }

        public string SessionSettings
        {
            get { return Get<string>("fld_sessionsettings"); }
            set { Set("fld_sessionsettings", value); }
        }

        public string SessionDescription
        {
            get { return Get<string>("fld_sessiondescription"); }
            set { Set("fld_sessiondescription", value); }
        }

        /// <summary>
        /// The tests saved under this session.
        /// </summary>
        public DataSet GetTestList()
        {
            var test = new TestRecord(Table.DataSet);
            test.SessionId = Id;
            return test.List();
        }

        internal DataSet ListWhere(System.Func<DataRow, bool> predicate)
        {
            return ToDataSet(Table.Rows.Cast<DataRow>().Where(predicate));
        }
    }
}
