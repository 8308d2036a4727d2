// Stand-in for the OtoAccess host program's database (MIA): A session group record: the sessions of one client on one day. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;

namespace OtoAccessStandIn
{
    /// <summary>
    /// A session group record: the sessions of one client on one day.
    /// </summary>
    internal class SessionGroupRecord : OtoAccessRecord, ZALNERO.Common.MIA.ISessionGroup
    {
        private static readonly string[] Columns = { "fld_createdate", "fld_updatedate", "fld_description" };

        public SessionGroupRecord(DataSet store)
            : base(store, "sessiongroup", Columns)
        {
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

        public string Description
        {
            get { return Get<string>("fld_description"); }
            set { Set("fld_description", value); }
        }
    }
}
