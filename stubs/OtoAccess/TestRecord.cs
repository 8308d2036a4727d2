// Stand-in for the OtoAccess host program's database (MIA): A test record: its name, settings and data bytes under a session. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;

namespace OtoAccessStandIn
{
    /// <summary>
    /// A test record: its name, settings and data bytes under a session.
    /// </summary>
    internal class TestRecord : OtoAccessRecord, ZALNERO.Common.MIA.ITest
    {
        private static readonly string[] Columns = { "fld_session_id", "fld_testdata", "fld_testsettings", "fld_testname" };

        public TestRecord(DataSet store)
            : base(store, "test", Columns, "fld_session_id")
        {
        }

        public int SessionId
        {
            get { return Get<int>("fld_session_id"); }
            set { Set("fld_session_id", value); }
        }

        public byte[] TestData
        {
            get { return Get<byte[]>("fld_testdata"); }
            set { Set("fld_testdata", value); }
        }

        public string TestSettings
        {
            get { return Get<string>("fld_testsettings"); }
            set { Set("fld_testsettings", value); }
        }

        public string TestName
        {
            get { return Get<string>("fld_testname"); }
            set { Set("fld_testname", value); }
        }
    }
}
