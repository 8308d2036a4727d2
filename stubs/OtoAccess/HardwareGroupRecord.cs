// Stand-in for the OtoAccess host program's database (MIA): A hardware group (module) record, found by its group name when Id is 0. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;

namespace OtoAccessStandIn
{
    /// <summary>
    /// A hardware group (module) record, found by its group name when Id is 0.
    /// </summary>
    internal class HardwareGroupRecord : OtoAccessRecord, ZALNERO.Common.MIA.IHardwareGroup
    {
        private static readonly string[] Columns = { "fld_groupname", "fld_isvisible", "fld_file_id" };

        public HardwareGroupRecord(DataSet store)
            : base(store, "hardwaregroup", Columns, "fld_groupname")
        {
        }

        public string GroupName
        {
            get { return Get<string>("fld_groupname"); }
            set { Set("fld_groupname", value); }
        }

        public bool IsVisible
        {
            get { return Get<bool>("fld_isvisible"); }
            set { Set("fld_isvisible", value); }
        }

        public int FileId
        {
            get { return Get<int>("fld_file_id"); }
            set { Set("fld_file_id", value); }
        }
    }
}
